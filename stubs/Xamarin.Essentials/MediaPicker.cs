// Stand-in for the Android build of Xamarin.Essentials (it cannot load here): MediaPicker over a gallery folder
// of the phone stand-in, FileResult. Only the members that SyroRex calls.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        private static readonly string[] PhotoExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".webp" };
        private static readonly string[] VideoExtensions = { ".mp4", ".3gp", ".mov", ".mkv", ".webm" };

        /// <summary>The device's photo gallery: a folder whose newest photo or video is the one the user picks.</summary>
        public static string GalleryFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "gallery");

        public static Task<FileResult> PickPhotoAsync() => Task.FromResult(PickNewest(PhotoExtensions));

        public static Task<FileResult> PickVideoAsync() => Task.FromResult(PickNewest(VideoExtensions));

        private static FileResult PickNewest(string[] extensions)
        {
            if (!Directory.Exists(GalleryFolder))
            {
                return null;
            }

            var file = new DirectoryInfo(GalleryFolder).GetFiles()
                .Where(f => extensions.Contains(f.Extension.ToLowerInvariant()))
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .FirstOrDefault();
            return file == null ? null : new FileResult(file.FullName);
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
}

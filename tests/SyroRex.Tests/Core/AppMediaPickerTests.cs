/*
 * Checks the app's media picker against a gallery folder that each test makes for itself. A picked
 * photo comes back as a 480x854 JPEG cropped from its centre, and a picked video comes back as its
 * bytes unchanged. An empty gallery, a gallery with only a video, or an unreadable photo gives
 * null for an image. Each test first points MediaPicker.GalleryFolder at its new folder, then
 * writes files there and calls the picker.
 */
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;
using SyroRex.Services.ImagePickerService;
using Xamarin.Essentials;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class AppMediaPickerTests
    {
        /// <summary>
        /// TempFile puts each call under a new random subfolder of the temp path, so the gallery is
        /// empty until the test writes to it; the name "x" only serves to get that folder.
        /// </summary>
        private static string NewGallery()
        {
            var folder = Path.GetDirectoryName(CoreServices.TempFile("x"));
            Directory.CreateDirectory(folder);
            MediaPicker.GalleryFolder = folder;
            return folder;
        }

        [Theory]
        [InlineData(1000, 500)]
        [InlineData(300, 900)]
        public async Task PickedPhotoBecomesA480x854Jpeg(int width, int height)
        {
            var gallery = NewGallery();
            using (var bitmap = new SKBitmap(width, height))
            {
                bitmap.Erase(SKColors.Red);
                using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
                File.WriteAllBytes(Path.Combine(gallery, "photo.png"), data.ToArray());
            }

            byte[] jpeg = await new AppMediaPicker().PickImageAsync();

            using var codec = SKCodec.Create(new MemoryStream(jpeg));
            Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
            Assert.Equal((480, 854), (codec.Info.Width, codec.Info.Height));
            using var result = SKBitmap.Decode(jpeg);
            // the centre and the middle of each edge come from the photo: the crop is centred
            foreach (var (x, y) in new[] { (240, 427), (240, 4), (240, 850), (4, 427), (476, 427) })
            {
                // The points lie 4 pixels in from each edge of the 480x854 result; the loose
                // channel bounds allow for JPEG loss.
                var pixel = result.GetPixel(x, y);
                Assert.True(pixel.Red > 200 && pixel.Green < 60 && pixel.Blue < 60, $"{x},{y}: {pixel}");
            }
        }

        [Fact]
        public async Task VideoIsPickedAsItsBytesAndAnEmptyGalleryGivesNothing()
        {
            var gallery = NewGallery();
            var picker = new AppMediaPicker();
            Assert.Null(await picker.PickImageAsync());
            Assert.Null(await picker.PickVideoAsync());

            File.WriteAllBytes(Path.Combine(gallery, "clip.mp4"), new byte[] { 1, 2, 3 });

            Assert.Equal(new byte[] { 1, 2, 3 }, await picker.PickVideoAsync());
            // A video in the gallery is not taken as a photo: with only clip.mp4 there, the image
            // pick still gives null.
            Assert.Null(await picker.PickImageAsync());

            // a photo that the decoder cannot read gives nothing too
            File.WriteAllBytes(Path.Combine(gallery, "photo.jpg"), new byte[] { 1, 2, 3 });
            Assert.Null(await picker.PickImageAsync());
        }
    }
}

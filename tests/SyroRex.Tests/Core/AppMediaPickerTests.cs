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
            var centre = result.GetPixel(240, 427);
            Assert.True(centre.Red > 200 && centre.Green < 60 && centre.Blue < 60);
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
            Assert.Null(await picker.PickImageAsync());
        }
    }
}

using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace SyroRex.Services.ImagePickerService
{
    /// <summary>
    /// Actual implementation of <see cref="IAppMediaPicker"/>.
    /// </summary>
    public class AppMediaPicker : IAppMediaPicker
    {
        private const int TARGET_WIDTH = 854;
        private const int TARGET_HEIGHT = 480;
        private const int JPEG_QUALITY = 30;

        /// <inheritdoc />
        public async Task<byte[]> PickImageAsync()
        {
            var result = await MediaPicker.PickPhotoAsync().ConfigureAwait(false);
            if (result == null)
            {
                return null;
            }

            using var stream = await result.OpenReadAsync().ConfigureAwait(false);
            using var bitmap = SKBitmap.Decode(stream);
            if (bitmap == null)
            {
                return null;
            }

            // Determine source image scaling factors for both dimensions.
            float scaleFactor = Math.Max((float)TARGET_WIDTH / bitmap.Width, (float)TARGET_HEIGHT / bitmap.Height);

            // Keep aspect ratio.
            var scaledSize = new SKImageInfo((int)(bitmap.Width * scaleFactor), (int)(bitmap.Height * scaleFactor));
            using var scaledBitmap = bitmap.Resize(scaledSize, SKFilterQuality.Low);

            // Swap target image dimensions to accommodate image rotation later on.
            using var resizedBitmap = new SKBitmap(TARGET_HEIGHT, TARGET_WIDTH);
            using (var canvas = new SKCanvas(resizedBitmap))
            using (new SKAutoCanvasRestore(canvas)) // Make sure to restore canvas state.
            {
                // Crop original image around center.
                float left = (scaledBitmap.Width - TARGET_WIDTH) / 2;
                float top = (scaledBitmap.Height - TARGET_HEIGHT) / 2;

                // Image processing (done from bottom to top).
                // Translate by target image height to compensate for 90° rotation.
                canvas.Translate(resizedBitmap.Width, 0);

                // Rotate image for 90° so it is the right way around for production.
                canvas.RotateDegrees(90);

                // Vertically flip image so it is the same as on the device.
                canvas.Scale(1, -1, 0, scaledBitmap.Height / 2);

                // Only draw part of the bitmap that is within crop boundaries (the flip above already moves it up by top).
                canvas.DrawBitmap(scaledBitmap, new SKPoint(-left, top));
            }

            using var image = SKImage.FromBitmap(resizedBitmap);
            using var data = image.Encode(SKEncodedImageFormat.Jpeg, JPEG_QUALITY);
            return data.ToArray();
        }

        /// <inheritdoc />
        public async Task<byte[]> PickVideoAsync()
        {
            var result = await MediaPicker.PickVideoAsync().ConfigureAwait(false);
            if (result == null)
            {
                return null;
            }

            using var stream = await result.OpenReadAsync().ConfigureAwait(false);
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}

using System.Threading.Tasks;

namespace SyroRex.Services.ImagePickerService
{
    /// <summary>
    /// Picks a photo or a video from the device's gallery.
    /// </summary>
    public interface IAppMediaPicker
    {
        /// <summary>The picked photo as a 480x854 JPEG, or null when none was picked.</summary>
        Task<byte[]> PickImageAsync();

        /// <summary>The bytes of the picked video, or null when none was picked.</summary>
        Task<byte[]> PickVideoAsync();
    }
}

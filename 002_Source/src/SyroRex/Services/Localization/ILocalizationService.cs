/*
 * Returns text for an enum or string key, and tells whether an error number has a message.
 */
namespace SyroRex.Services.Localization
{
    public interface ILocalizationService
    {
        string GetString(LocalizationKey localizationKey);

        string GetString(string localizationKey);

        bool IsCoffeemachineErrorMessageAvailable(int error);
    }
}

/*
 * Enum keys for the loading and home screen texts; MainActivity looks them up through
 * ILocalizationService.
 */
namespace SyroRex.Services.Localization
{
    public enum LocalizationKey
    {
        App_Loading,
        App_Home_Headline,
        App_Home_MeineTordalio,
        App_Home_KaffeeBeziehen,
        App_Home_Kaffeewelt,
        App_Home_AromaPreSelect,
        App_Home_Service
    }
}

/*
 * Read-only label texts for a coffee machine settings screen: the main title plus labels for water
 * hardness, temperature, system time, auto off and on, device operation, cup heating, rinse and
 * the two resets.
 */
namespace SyroRex.ViewModel.CoffeeMachineSettings.Deprecated
{
    interface ICoffeeMachineSettingsGui
    {
        string SettingsMainTitle { get; }
        string WaterHardnessLable { get; }
        string TemperatureLable { get; }
        string SystemTimeLable { get; }
        string AutoOffLable { get; }
        string AutoOnLable { get; }
        string DeviceOperationLable { get; }
        string CupHeatingLable { get; }
        string TurnOffRinceLable { get; }
        string RecipeFactoryResetLable { get; }
        string FactoryResetLable { get; }
    }
}

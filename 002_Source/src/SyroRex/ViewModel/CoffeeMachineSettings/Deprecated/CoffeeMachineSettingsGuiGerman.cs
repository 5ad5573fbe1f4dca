/*
 * Supplies each label of the coffee machine settings screen from the AppStrings resource class.
 * The members are explicit interface implementations, so they can be reached only through an
 * ICoffeeMachineSettingsGui reference. Each property reads AppStrings on every access and caches
 * nothing.
 */
using SyroRex.Resources.Strings;

namespace SyroRex.ViewModel.CoffeeMachineSettings.Deprecated
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly.
    /// </summary>
    class CoffeeMachineSettingsGuiGerman : ICoffeeMachineSettingsGui
    {
        /// <summary>
        /// Each resource is a compiled member, so renaming a key in the resources fails the build
        /// here rather than at run time.
        /// </summary>
        string ICoffeeMachineSettingsGui.SettingsMainTitle => AppStrings.App_CoffeeMachine_Settings_Main_Title;

        string ICoffeeMachineSettingsGui.WaterHardnessLable => AppStrings.App_CoffeeMachine_Settings_WaterHardness_Lable;

        string ICoffeeMachineSettingsGui.TemperatureLable => AppStrings.App_CoffeeMachine_Settings_Temperature_Lable;

        string ICoffeeMachineSettingsGui.SystemTimeLable => AppStrings.App_CoffeeMachine_Settings_SystemTime_Lable;

        string ICoffeeMachineSettingsGui.AutoOffLable => AppStrings.App_CoffeeMachine_Settings_AutoOFF_Lable;

        string ICoffeeMachineSettingsGui.AutoOnLable => AppStrings.App_CoffeeMachine_Settings_AutoON_Lable;

        string ICoffeeMachineSettingsGui.DeviceOperationLable => AppStrings.App_CoffeeMachine_Settings_DeviceOperation_Lable;

        string ICoffeeMachineSettingsGui.CupHeatingLable => AppStrings.App_CoffeeMachine_Settings_CupHeating_Lable;

        string ICoffeeMachineSettingsGui.TurnOffRinceLable => AppStrings.App_CoffeeMachine_Settings_TurnOffRincle_Lable;

        string ICoffeeMachineSettingsGui.RecipeFactoryResetLable => AppStrings.App_CoffeeMachine_Settings_RecipeFactoryReset_Lable;

        string ICoffeeMachineSettingsGui.FactoryResetLable => AppStrings.App_CoffeeMachine_Settings_FactoryReset_Lable;
    }
}

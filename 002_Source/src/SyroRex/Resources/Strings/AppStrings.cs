/*
 * Static labels that do not depend on the language setting: each expression-bodied property
 * returns the same fixed literal on every call. The AppLanguage setting has no effect on these
 * texts; only the localization service's lookups follow it.
 */
namespace SyroRex.Resources.Strings
{
    /// <summary>
    /// Fixed German texts of the statistics mock and the German settings GUI.
    /// </summary>
    public static class AppStrings
    {
        /// <summary>
        /// Statistics titles: the main title, total and today's counts, the recipe total, the last
        /// error with its code item, and the serial number.
        /// </summary>
        public static string App_CoffeeMachine_Statistics_Main_Title => "Statistik";
        public static string App_CoffeeMachine_Statistics_Coffees_Made_Total_Title => "Bezüge gesamt";
        public static string App_CoffeeMachine_Statistics_Coffees_Made_Today_Title => "Bezüge heute";
        public static string App_CoffeeMachine_Statistics_Coffee_Recipe_Statistics_Total_Title => "Gesamt";
        public static string App_CoffeeMachine_Statistics_Last_Error_Code_Title => "Letzter Fehler";
        public static string App_CoffeeMachine_Statistics_Last_Error_Code_Item_Title => "Fehlercode";
        public static string App_CoffeeMachine_Statistics_Serial_Number_Title => "Seriennummer";

        /// <summary>
        /// Device settings labels. The "Lable" and "TurnOffRincle" spellings are part of the member
        /// names, so callers must use them exactly as written.
        /// </summary>
        public static string App_CoffeeMachine_Settings_Main_Title => "Geräteeinstellungen";
        public static string App_CoffeeMachine_Settings_WaterHardness_Lable => "Wasserhärte";
        public static string App_CoffeeMachine_Settings_Temperature_Lable => "Temperatur";
        public static string App_CoffeeMachine_Settings_SystemTime_Lable => "Uhrzeit";
        public static string App_CoffeeMachine_Settings_AutoOFF_Lable => "Automatisch aus";
        public static string App_CoffeeMachine_Settings_AutoON_Lable => "Automatisch ein";
        public static string App_CoffeeMachine_Settings_DeviceOperation_Lable => "Gerätebedienung";
        public static string App_CoffeeMachine_Settings_CupHeating_Lable => "Tassenheizung";
        public static string App_CoffeeMachine_Settings_TurnOffRincle_Lable => "Ausschaltspülung";
        public static string App_CoffeeMachine_Settings_RecipeFactoryReset_Lable => "Rezepte zurücksetzen";
        public static string App_CoffeeMachine_Settings_FactoryReset_Lable => "Werkseinstellungen";
    }
}

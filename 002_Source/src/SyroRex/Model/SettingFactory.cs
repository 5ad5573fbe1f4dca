/*
 * Builds, for a given coffee machine model, the list of setting descriptors that the app shows and
 * uses to read and write machine settings. The public async entry point maps the model to a family
 * with ToModelFamily and sends it to one private builder per family. The 700 and 79X families
 * share a builder, and any family without a case gets an empty list. Each builder resolves the
 * localization service from Ioc.Default and creates new setting objects. Each object has a command
 * string, a numeric command id, localized titles and a map from two-byte values to localized
 * labels, and the objects are appended in display order. Some entries depend on the exact model,
 * on its capability record or, for the 900 families, on an awaited feature query to the coffee
 * machine service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Model.TalraroCommands;
using SyroRex.Services.CoffeeMachine;
using SyroRex.Services.Localization;

namespace SyroRex.Model
{
    /// <summary>
    /// Stateless holder of static builders with no fields. Nothing is cached between calls, so
    /// every call creates new setting objects whose labels come from the localization service at
    /// that moment.
    /// </summary>
    public class SettingFactory
    {
        #region public methods

        /// <summary>
        /// Returns the settings list for the given model. The synchronous builders' lists are
        /// returned directly and come back wrapped in an already completed task. Only the 900 and
        /// 900 Light branches actually await, because they ask the machine service about image
        /// transfer support. Exceptions from a container lookup or from that query reach the caller
        /// through the returned task. The caller gets a new list each time and can change it
        /// without affecting later calls.
        /// </summary>
        public static async Task<IEnumerable<CoffeeMachineSetting>> GetAvailableSettingsForCoffeeMachine(CoffeeMachineModel coffeeMachineModel)
        {
            // ToModelFamily chooses the builder, and one family can cover several models. That is
            // why the 1000, 700 and 600 builders still take the model. They branch on NICR1040, on
            // Is79XModel or on the model's capability record.
            switch (coffeeMachineModel.ToModelFamily())
            {
                case TalraroModelFamily.VELBENIA8000:
                    return GetAvailableSettingsForCoffeeMachine8000Er(coffeeMachineModel);
                case TalraroModelFamily.Talraro1000:
                    return GetAvailableSettingsForCoffeeMachine1030Er(coffeeMachineModel);
                // Both families fall through to one builder. The 79X difference is handled inside
                // it, where Is79XModel drops the automatic rinse entry.
                case TalraroModelFamily.Talraro700:
                case TalraroModelFamily.Talraro79X:
                    return GetAvailableSettingsForCoffeeMachine700Er(coffeeMachineModel);
                case TalraroModelFamily.Talraro600:
                    return GetAvailableSettingsForCoffeeMachine600Er(coffeeMachineModel);
                case TalraroModelFamily.Talraro900:
                    // The 900 builders take no model argument: their contents vary only with the
                    // feature query, never with the exact model.
                    return await GetAvailableSettingsForCoffeeMachine900Er();
                case TalraroModelFamily.Talraro900Light:
                    return await GetAvailableSettingsForCoffeeMachine900ErLight();
                // Any family value not listed above yields an empty list rather than an exception,
                // so a settings screen for such a model has nothing to show.
                default:
                    return new List<CoffeeMachineSetting>();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the four settings of the VELBENIA8000 family: water hardness (id 101), automatic
        /// rinse (103), auto-off time (104) and a boolean titled with App_Recipe_TempKaffee (105).
        /// The model argument is never read. Every entry writes with "HW", and the numeric id
        /// selects the target value within the family. The same ids mean different settings in
        /// other builders: 104 is auto-off here but the cup heater in the 1000 builder.
        /// </summary>
        private static IEnumerable<CoffeeMachineSetting> GetAvailableSettingsForCoffeeMachine8000Er(CoffeeMachineModel coffeeMachineModel)
        {
            // GetRequiredService throws if the container has not been configured or has no
            // ILocalizationService registration. The service must therefore be registered at
            // startup before any caller asks this factory for settings.
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            // The list is typed on the base setting class so that boolean, command, time and image
            // entries can all be appended to the same list.
            var coffeeMachineSettings = new List<CoffeeMachineSettings.CoffeeMachineSetting>();

            // SelectableValues is created in the initializer and filled right after. Each key is a
            // two-byte array and each value is the label shown for that option.
            var setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 101,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            // The dictionary uses the default comparer, so byte[] keys match by reference. Every
            // new array is a distinct key, and Add never rejects two arrays with equal bytes. A
            // lookup with a freshly built array finds nothing, so matching a value read from the
            // machine against these options means comparing array contents. Here the first byte is
            // 0 and the second counts up from 0 to 3, for soft through very hard.
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            // The variable can be reused because the previous object is already in the list.
            // Assigning CoffeemachineSettingBoolean to it compiles, so that type derives from
            // CoffeeMachineSetting. Every boolean entry in this file has two options: {0,0}
            // labelled App_Options_Aus and {0,1} labelled App_Options_On.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 103,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoRince"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoRince")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Auto-off time, id 104 in this family, with eleven options and no separate off
            // choice.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime"),
            };
            // Each label is a number prefix joined to a localized unit. One-digit numbers get a
            // leading space (" 1 ") so that every prefix is three characters wide. The second byte
            // runs 0 to 9 for 10 minutes through 14 hours and is 16 for the 16-hour entry, so the
            // byte values are not derived from the displayed numbers.
            setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
            setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 9}, "14 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 16}, "16 " + loc.GetString("App_Options_Hours"));

            coffeeMachineSettings.Add(setting);

            // Titled with App_Recipe_TempKaffee, with no subtitle, and modelled as an on/off
            // boolean under id 105. The 1000, 700 and 600 builders instead use a four-option list
            // for their temperature entries.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 105,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_TempKaffee")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Returned as IEnumerable; the public async method passes it on inside its task.
            return coffeeMachineSettings;
        }

        /// <summary>
        /// Builds the 1000-family list, the longest in this class. It holds selectable and boolean
        /// settings with ids 102 to 119 (108 is absent), a clock entry, the auto-on time and two
        /// reset commands at the end. The model matters here. NICR1040 gets a longer auto-off list,
        /// an extra flavour option and a five-option milk temperature list. It also gets three
        /// entries (ids 117 to 119) that other models of this family do not.
        /// </summary>
        private static IEnumerable<CoffeeMachineSetting> GetAvailableSettingsForCoffeeMachine1030Er(CoffeeMachineModel coffeeMachineModel)
        {
            // Both container lookups in this class follow the same rule: a missing registration
            // throws before any entry is built.
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            var coffeeMachineSettings = new List<CoffeeMachineSetting>();

            #region Auswahlbares Setting

            // Water hardness uses id 102 here, one above the 8000, 700 and 600 builders, so ids
            // cannot be copied between family builders.
            var setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 102,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            #endregion

            // Automatic rinse keeps id 103, the same id as in the 8000 builder.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 103,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoRince"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoRince")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Id 104 is the cup heater here, with App_Options_HeaterEco at {0,0} and
            // App_Options_HeaterActive at {0,1}. It is a plain selectable setting, not a boolean,
            // even though it has two options.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleCupHeater")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HeaterEco"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HeaterActive"));

            coffeeMachineSettings.Add(setting);

            // Boolean for active milk products, id 105, with a subtitle.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 105,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleMilkProductsActive"),
                SubTitle = loc.GetString("App_Settings_SubTitleMilkProductsActive")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Boolean titled App_Settings_TitleDirectstartDeactivated, id 106. The title describes
            // a deactivation, so App_Options_On at {0,1} labels the deactivated state as the title
            // words it.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 106,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleDirectstartDeactivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleDirectstartDeactivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Touch lock as a boolean with id 107 in this family, while the 900 builder uses 108
            // for the same title.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 107,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleTouchLockActivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleTouchLockActivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Auto-off moves to id 109 in this family. Its option set depends on the model, as
            // chosen in the branch below.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 109,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime"),
            };
            // For NICR1040, eleven options run from 10 minutes to 16 hours, with {0,9} for 14
            // hours and {0,16} for 16 hours. For the other models, ten options end at 12 hours,
            // and {0,9} is labelled App_Off. The same byte pair {0,9} therefore means 14 hours on
            // NICR1040 and App_Off elsewhere. Mapping a read value to a label must use the list
            // built for the same model.
            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
                setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 9}, "14 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 16}, "16 " + loc.GetString("App_Options_Hours"));
            }
            else
            {
                setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
                setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
                setting.SelectableValues.Add(new byte[] {0, 9}, loc.GetString("App_Off"));
            }

            coffeeMachineSettings.Add(setting);

            // Boolean for deactivating auto-on, id 110; it sits just before the auto-on time entry
            // it relates to.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 110,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOnDeactivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoOnDeactivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Clock entry with TalraroReadWriteCommand id 20 and command strings "HR" and "HW".
            // Its value is the phone's local time at the moment this list is built, and this
            // method sets it only once. IsReadable is false and IsWritable is true. Only
            // ReadWriteCommand is set, which matches TimeType.OneAddress.
            var settingtime = new CoffeeMachineSettingTime();
            settingtime.Title = loc.GetString("App_Settings_TitleTime");
            settingtime.ReadWriteCommand = new TalraroReadWriteCommand(20, "HR", "HW");
            settingtime.DateTimeValue = System.DateTime.Now;
            settingtime.TimeType = TimeType.OneAddress;
            settingtime.IsReadable = false;
            settingtime.IsWritable = true;

            coffeeMachineSettings.Add(settingtime);

            // Auto-on time spread over two commands: id 111 in ReadWriteCommand and id 112 in
            // ReadWriteCommandMinutes, both with "HR"/"HW". The entry uses TimeType.TwoAddresses
            // and is both readable and writable. DateTimeValue starts at 17:00.
            settingtime = new CoffeeMachineSettingTime();
            settingtime.Title = loc.GetString("App_Settings_TitleAutoOn");
            settingtime.ReadWriteCommand = new TalraroReadWriteCommand(111, "HR", "HW");
            settingtime.ReadWriteCommandMinutes = new TalraroReadWriteCommand(112, "HR", "HW");
            settingtime.DateTimeValue =new System.DateTime(2000, 1,1,17,0, 0);
            settingtime.TimeType = TimeType.TwoAddresses;
            settingtime.IsReadable = true;
            settingtime.IsWritable = true;

            coffeeMachineSettings.Add(settingtime);

            // Global flavour, id 113. The first three options are the same for all models of the
            // family, and the tail depends on the model.
            setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 113,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleGlobalFlavour")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_FlavourDynamic"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_FlavourConstant"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_FlavourIntense"));
            // NICR1040 adds App_Options_FlavourQuick at {0,3} and moves App_Options_Individuell to
            // {0,4}. Other models put App_Options_Individuell at {0,3}. As with auto-off, one byte
            // pair names different options per model.
            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_FlavourQuick"));
                setting.SelectableValues.Add(new byte[] {0, 4}, loc.GetString("App_Options_Individuell"));
            }
            else
            {
                setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));
            }

            coffeeMachineSettings.Add(setting);

            // Coffee temperature, id 114, with four options from {0,0} to {0,3}:
            // App_Recipe_Normal, App_Recipe_Hoch, App_Recipe_Max and App_Options_Individuell.
            setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 114,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_TempKaffee")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Normal"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Hoch"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Recipe_Max"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

            coffeeMachineSettings.Add(setting);

            // Water temperature, id 115, with the same four options and byte pairs as the coffee
            // temperature above.
            setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 115,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_TempWasser")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Normal"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Hoch"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Recipe_Max"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

            coffeeMachineSettings.Add(setting);

            setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 116,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_TempMilch")
            };
            // NICR1040 gets five options, with App_Recipe_Heiss inserted between Hoch and Max. The
            // other models get three options starting at App_Recipe_Hoch. So {0,0} is Hoch on
            // those models but Normal on NICR1040.
            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Normal"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Hoch"));
                setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Recipe_Heiss"));
                setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Recipe_Max"));
                setting.SelectableValues.Add(new byte[] {0, 4}, loc.GetString("App_Options_Individuell"));
            }
            else
            {
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Hoch"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Max"));
                setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_Individuell"));
            }


            coffeeMachineSettings.Add(setting);

            // This is the first of three NICR1040-only entries, each added under its own check.
            // For any other model, ids 117 to 119 are not offered. This one is milk foam
            // temperature with three options.
            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                setting = new CoffeeMachineSetting
                {
                    WriteCommandString = "HW",
                    CommandId = 117,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Recipe_TempMilchschaum")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Warm"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Max"));
                setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_Individuell"));

                coffeeMachineSettings.Add(setting);
            }

            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                // Boolean titled App_Settings_AutoPowerOnRinse, id 118, without a subtitle.
                setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
                {
                    WriteCommandString = "HW",
                    CommandId = 118,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_AutoPowerOnRinse")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

                coffeeMachineSettings.Add(setting);
            }

            if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                // Plain selectable entry, id 119, titled App_Settings_AutoPowerOnFrother. It
                // offers four durations whose bytes run {0,0} to {0,3}.
                setting = new CoffeeMachineSettings.CoffeeMachineSetting
                {
                    WriteCommandString = "HW",
                    CommandId = 119,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_AutoPowerOnFrother")
                };
                // These labels are 10, 20, 30 and 40 minutes, all two-digit, so no padding space
                // is needed.
                setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 1}, "20 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 2}, "30 " + loc.GetString("App_Options_Minutes"));
                setting.SelectableValues.Add(new byte[] {0, 3}, "40 " + loc.GetString("App_Options_Minutes"));

                coffeeMachineSettings.Add(setting);
            }

            // Command entries describe one-shot actions rather than values. They set no
            // SelectableValues, write with "HE" and carry a ConfirmationText. Id 51 is the recipe
            // reset and id 50 the machine reset. The recipe reset is added first, so it comes
            // before the machine reset and both end the list.
            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetRecipeTitle"),
                SubTitle = loc.GetString("App_Settings_ResetRecipeSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetRecipeText"),
                CommandId = 51,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            // Machine reset, id 50, sharing the "HE" command string with the recipe reset.
            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetCoffeeMachineTitle"),
                SubTitle = loc.GetString("App_Settings_ResetCoffeeMachineSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetCoffeeMachineText"),
                CommandId = 50,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            return coffeeMachineSettings;
        }

        /// <summary>
        /// Builds the list shared by the 700 and 79X families. It holds water hardness 101,
        /// temperature 102, automatic rinse 103 (skipped on 79X models), auto-off 104, an aroma
        /// profile 106 when the capability record allows it, and the two reset commands. No entry
        /// uses id 105, so ids here are not consecutive.
        /// </summary>
        private static IEnumerable<CoffeeMachineSetting> GetAvailableSettingsForCoffeeMachine700Er(CoffeeMachineModel coffeeMachineModel)
        {
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            var coffeeMachineSettings = new List<CoffeeMachineSetting>();

            #region Auswahlbares Setting

            var setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 101,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            // Same four hardness options and byte pairs as in the other builders; only the command
            // id differs between families.
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            #endregion

            // A single temperature entry with id 102 and the title App_Recipe_Temp. It replaces
            // the separate coffee, water and milk temperatures of the 1000 builder.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 102,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_Temp")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Normal"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Hoch"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Recipe_Max"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

            coffeeMachineSettings.Add(setting);

            // The check runs on the exact model, not on the family. A 79X model skips automatic
            // rinse entirely, so id 103 never appears in its list.
            if (!coffeeMachineModel.Is79XModel())
            {
                setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
                {
                    WriteCommandString = "HW",
                    CommandId = 103,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_TitleAutoRince"),
                    SubTitle = loc.GetString("App_Settings_SubTitleAutoRince")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

                coffeeMachineSettings.Add(setting);
            }

            // Auto-off id 104 with ten options. Like the non-NICR1040 branch of the 1000 builder,
            // it ends with {0,9} labelled App_Off instead of 14 hours.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
            setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 9}, loc.GetString("App_Off"));

            coffeeMachineSettings.Add(setting);

            // GetCapability may return null. The null test comes first, so HasAromaBalanceProfile
            // is only read on a real object. A model without a capability record is treated as
            // having no aroma balance profile. GetCapability is called twice, once for each test.
            if (coffeeMachineModel.GetCapability() != null && coffeeMachineModel.GetCapability().HasAromaBalanceProfile)
            {
                // The aroma profile offers four options, from {0,0} for App_Options_FlavourDynamic
                // to {0,3} for App_Options_Individuell.
                setting = new CoffeeMachineSettings.CoffeeMachineSetting
                {
                    WriteCommandString = "HW",
                    CommandId = 106,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_TitleProfil")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_FlavourDynamic"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_FlavourConstant"));
                setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_FlavourIntense"));
                setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

                coffeeMachineSettings.Add(setting);
            }

            // Same reset commands and order as in the 1000 builder: recipe reset 51 first, then
            // machine reset 50, both with "HE".
            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetRecipeTitle"),
                SubTitle = loc.GetString("App_Settings_ResetRecipeSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetRecipeText"),
                CommandId = 51,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetCoffeeMachineTitle"),
                SubTitle = loc.GetString("App_Settings_ResetCoffeeMachineSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetCoffeeMachineText"),
                CommandId = 50,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            return coffeeMachineSettings;
        }

        /// <summary>
        /// Builds the 600-family list. Its entries, ids, options and conditions match the 700
        /// builder one for one, including the Is79XModel and capability checks. A change to either
        /// builder should therefore be compared against the other.
        /// </summary>
        private static IEnumerable<CoffeeMachineSetting> GetAvailableSettingsForCoffeeMachine600Er(CoffeeMachineModel coffeeMachineModel)
        {
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            var coffeeMachineSettings = new List<CoffeeMachineSetting>();

            // Water hardness with id 101 and the same four byte pairs as the 700 builder.
            var setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 101,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            // Temperature with id 102 and four options, identical to the 700 builder.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 102,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Recipe_Temp")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Recipe_Normal"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Recipe_Hoch"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Recipe_Max"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

            coffeeMachineSettings.Add(setting);

            // Same test as in the 700 builder: when Is79XModel returns true, automatic rinse is
            // left out.
            if (!coffeeMachineModel.Is79XModel())
            {
                setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
                {
                    WriteCommandString = "HW",
                    CommandId = 103,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_TitleAutoRince"),
                    SubTitle = loc.GetString("App_Settings_SubTitleAutoRince")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

                coffeeMachineSettings.Add(setting);
            }

            // Auto-off id 104, whose ten options end with {0,9} labelled App_Off.
            setting = new CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
            setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 9}, loc.GetString("App_Off"));

            coffeeMachineSettings.Add(setting);

            // Same null-first capability test as the 700 builder. The aroma profile with id 106 is
            // added only when the record exists and reports HasAromaBalanceProfile.
            if (coffeeMachineModel.GetCapability() != null && coffeeMachineModel.GetCapability().HasAromaBalanceProfile)
            {
                setting = new CoffeeMachineSettings.CoffeeMachineSetting
                {
                    WriteCommandString = "HW",
                    CommandId = 106,
                    SelectableValues = new Dictionary<byte[], string>(),
                    Title = loc.GetString("App_Settings_TitleProfil")
                };
                setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_FlavourDynamic"));
                setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_FlavourConstant"));
                setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_FlavourIntense"));
                setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_Individuell"));

                coffeeMachineSettings.Add(setting);
            }

            // The list closes with the two reset commands, the recipe reset added before the
            // machine reset.
            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetRecipeTitle"),
                SubTitle = loc.GetString("App_Settings_ResetRecipeSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetRecipeText"),
                CommandId = 51,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            setting = new CoffeeMachineSettings.CoffeeMachineSettingCommand()
            {
                Title = loc.GetString("App_Settings_ResetCoffeeMachineTitle"),
                SubTitle = loc.GetString("App_Settings_ResetCoffeeMachineSubTitle"),
                ConfirmationText = loc.GetString("App_Settings_ResetCoffeeMachineText"),
                CommandId = 50,
                WriteCommandString = "HE"
            };
            coffeeMachineSettings.Add(setting);

            return coffeeMachineSettings;
        }

        /// <summary>
        /// Builds the 900-family list. It holds water hardness 102, automatic rinse 103, energy
        /// saving 104, water tank light 105, light colour 106, light brightness 107, touch lock
        /// 108, auto-off 109, auto-on deactivation 110 and auto-on time 111/112, then an optional
        /// image entry. It awaits the coffee machine service once, for image transfer support,
        /// which is why it is async. This family gets no clock entry and no reset commands.
        /// </summary>
        private static async Task<IEnumerable<CoffeeMachineSetting>> GetAvailableSettingsForCoffeeMachine900Er()
        {
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            // The machine service comes from the same container. If its registration is missing,
            // this line throws before any entry is built.
            ICoffeeMachineService coffeeMachineService = Ioc.Default.GetRequiredService<ICoffeeMachineService>();
            var coffeeMachineSettings = new List<CoffeeMachineSetting>();

            var setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 102,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            // Automatic rinse, id 103, with the standard two-option boolean map.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 103,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoRince"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoRince")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Energy saving as a boolean with id 104, titled App_Settings_TitleSaveEnergy, with a
            // subtitle.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleSaveEnergy"),
                SubTitle = loc.GetString("App_Settings_SubTitleSaveEnergy")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 105,
                Title = loc.GetString("App_Settings_TitleWatertankLightColor")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Light colour, id 106, with nine options. The second byte runs 0 to 8, from
            // App_Options_ColorRed through App_Options_ColorWhite, and App_Options_ColorDisco is
            // the last option.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 106,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWatertankLightColor")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_ColorRed"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_ColorOrange"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_ColorYellow"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_ColorGreen"));
            setting.SelectableValues.Add(new byte[] {0, 4}, loc.GetString("App_Options_ColorCyan"));
            setting.SelectableValues.Add(new byte[] {0, 5}, loc.GetString("App_Options_ColorBlue"));
            setting.SelectableValues.Add(new byte[] {0, 6}, loc.GetString("App_Options_ColorMagenta"));
            setting.SelectableValues.Add(new byte[] {0, 7}, loc.GetString("App_Options_ColorWhite"));
            setting.SelectableValues.Add(new byte[] {0, 8}, loc.GetString("App_Options_ColorDisco"));

            coffeeMachineSettings.Add(setting);

            // Light brightness, id 107, with three options: normal, bright and maximum at {0,0} to
            // {0,2}.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 107,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWatertankLightBrightness")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_BrightnessNormal"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_BrightnessBright"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_BrightnessMaximum"));

            coffeeMachineSettings.Add(setting);

            // Touch lock uses id 108 in this family.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 108,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleTouchLockActivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleTouchLockActivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Auto-off id 109 with eleven options. Here the second byte runs without a gap from 0
            // to 10, and 10 is the 16-hour entry.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 109,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime"),
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
            setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 9}, "14 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 10}, "16 " + loc.GetString("App_Options_Hours"));

            coffeeMachineSettings.Add(setting);

            // Auto-on deactivation, id 110, placed directly before the auto-on time as in the 1000
            // builder.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 110,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOnDeactivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoOnDeactivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Same auto-on time entry as the 1000 builder: ids 111 and 112, TwoAddresses, readable
            // and writable, starting at 17:00.
            var settingtime = new CoffeeMachineSettingTime();
            settingtime.Title = loc.GetString("App_Settings_TitleAutoOn");
            settingtime.ReadWriteCommand = new TalraroReadWriteCommand(111, "HR", "HW");
            settingtime.ReadWriteCommandMinutes = new TalraroReadWriteCommand(112, "HR", "HW");
            settingtime.DateTimeValue =new System.DateTime(2000, 1,1,17,0, 0);
            settingtime.TimeType = TimeType.TwoAddresses;
            settingtime.IsReadable = true;
            settingtime.IsWritable = true;

            coffeeMachineSettings.Add(settingtime);


            // The image entry is added only when the service reports ImageTransfer as supported.
            // If the query throws, the exception leaves this method and no list is returned. From
            // this method the entry gets only a title and a subtitle: no command id, command
            // string or values.
            if (await coffeeMachineService.IsFeatureSupported(CoffeeMachineFeature.ImageTransfer))
            {
                var imageSetting = new CoffeeMachineSettingImage();
                imageSetting.Title = loc.GetString("App_Settings_FlyingPictureTitle");
                imageSetting.SubTitle = loc.GetString("App_Settings_FlyingPictureSubTitle");

                coffeeMachineSettings.Add(imageSetting);
            }
        
            // When image transfer is unsupported, the list ends with the auto-on time entry.
            return coffeeMachineSettings;
        }

        /// <summary>
        /// Builds a reduced 900 list: water hardness 102, energy saving 104, auto-off 109, auto-on
        /// deactivation 110, auto-on time 111/112 and the optional image entry. Entries shared with
        /// the 900 builder keep the same ids and options. Ids 103 and 105 to 108 are simply not
        /// offered here.
        /// </summary>
        private static async Task<IEnumerable<CoffeeMachineSetting>> GetAvailableSettingsForCoffeeMachine900ErLight()
        {
            ILocalizationService loc = Ioc.Default.GetRequiredService<ILocalizationService>();
            // Resolved up front like the localization service, although it is only used for the
            // feature query at the end.
            ICoffeeMachineService coffeeMachineService = Ioc.Default.GetRequiredService<ICoffeeMachineService>();
            var coffeeMachineSettings = new List<CoffeeMachineSetting>();

            // Water hardness with id 102 and the standard four options, as in the 900 builder.
            var setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                ReadCommandString = "",
                CommandId = 102,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleWaterHardness")
            };

            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_HardnessSoft"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_HardnessMedium"));
            setting.SelectableValues.Add(new byte[] {0, 2}, loc.GetString("App_Options_HardnessHard"));
            setting.SelectableValues.Add(new byte[] {0, 3}, loc.GetString("App_Options_HardnessVeryHard"));

            coffeeMachineSettings.Add(setting);

            // Energy saving, id 104, the same boolean as in the 900 builder.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 104,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleSaveEnergy"),
                SubTitle = loc.GetString("App_Settings_SubTitleSaveEnergy")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Auto-off id 109 with the same eleven options and byte pairs {0,0} to {0,10} as the
            // 900 builder.
            setting = new CoffeeMachineSettings.CoffeeMachineSetting
            {
                WriteCommandString = "HW",
                CommandId = 109,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOffTime"),
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, "10 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 1}, "30 " + loc.GetString("App_Options_Minutes"));
            setting.SelectableValues.Add(new byte[] {0, 2}, " 1 " + loc.GetString("App_Options_Hour"));
            setting.SelectableValues.Add(new byte[] {0, 3}, " 2 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 4}, " 4 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 5}, " 6 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 6}, " 8 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 7}, "10 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 8}, "12 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 9}, "14 " + loc.GetString("App_Options_Hours"));
            setting.SelectableValues.Add(new byte[] {0, 10}, "16 " + loc.GetString("App_Options_Hours"));

            coffeeMachineSettings.Add(setting);

            // Auto-on deactivation, id 110, kept ahead of the auto-on time.
            setting = new CoffeeMachineSettings.CoffeemachineSettingBoolean
            {
                WriteCommandString = "HW",
                CommandId = 110,
                SelectableValues = new Dictionary<byte[], string>(),
                Title = loc.GetString("App_Settings_TitleAutoOnDeactivated"),
                SubTitle = loc.GetString("App_Settings_SubTitleAutoOnDeactivated")
            };
            setting.SelectableValues.Add(new byte[] {0, 0}, loc.GetString("App_Options_Aus"));
            setting.SelectableValues.Add(new byte[] {0, 1}, loc.GetString("App_Options_On"));

            coffeeMachineSettings.Add(setting);

            // Auto-on time over commands 111 and 112, starting at 17:00, with no clock entry
            // before it.
            var settingtime = new CoffeeMachineSettingTime();
            settingtime.Title = loc.GetString("App_Settings_TitleAutoOn");
            settingtime.ReadWriteCommand = new TalraroReadWriteCommand(111, "HR", "HW");
            settingtime.ReadWriteCommandMinutes = new TalraroReadWriteCommand(112, "HR", "HW");
            settingtime.DateTimeValue =new System.DateTime(2000, 1,1,17,0, 0);
            settingtime.TimeType = TimeType.TwoAddresses;
            settingtime.IsReadable = true;
            settingtime.IsWritable = true;

            coffeeMachineSettings.Add(settingtime);


            // Same awaited feature check as the 900 builder: without ImageTransfer support the
            // list ends at the auto-on time, and an exception from the query propagates.
            if (await coffeeMachineService.IsFeatureSupported(CoffeeMachineFeature.ImageTransfer))
            {
                var imageSetting = new CoffeeMachineSettingImage();
                imageSetting.Title = loc.GetString("App_Settings_FlyingPictureTitle");
                imageSetting.SubTitle = loc.GetString("App_Settings_FlyingPictureSubTitle");

                coffeeMachineSettings.Add(imageSetting);
            }
        
            // Returned through the task of the public method. Each call creates a new list.
            return coffeeMachineSettings;
        }

        #endregion
    }
}

/*
 * Builds, for a given coffee machine model, the set of counters the app can read from the machine.
 * Each entry is either a recipe or usage statistic, or a maintenance item, and pairs localized
 * text with one or more numbered TalraroReadCommand instances. The public entry point maps the
 * model to its model family and hands off to one private builder per family. Families without a
 * builder get an empty statistics object. Every builder resolves the localization service from the
 * CommunityToolkit default IoC container, so that container must be configured before any call,
 * and each call constructs fresh commands and freshly looked-up strings with nothing kept between
 * calls.
 */
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.TalraroCommands;
using SyroRex.Services.Localization;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace SyroRex.Model
{
    /// <summary>
    /// Holds only static members; nothing here reads or writes instance state, so no instance is
    /// needed to use it.
    /// </summary>
    public class StatisticsFactory
    {
        /// <summary>
        /// Returns a newly built CoffeeMachineStatistics for the given model. The choice is made by
        /// model family, not by the individual model, so a model whose ToModelFamily result has no
        /// case below falls into the default branch and receives no entries from this factory.
        /// </summary>
        public static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine(
            CoffeeMachineModel coffeeMachineModel)
        {
            // ToModelFamily is called once and its result alone picks the builder; the model
            // itself is passed on to the 8000, 1000 and 700 builders, and of these only the 1000
            // and 700 builders branch on it.
            switch (coffeeMachineModel.ToModelFamily())
            {
                // VELBENIA8000 has its own id layout, so the same label can map to a different id
                // than in other families: its total count is read with 213, while the 1000 builder
                // uses 215 for that label.
                case TalraroModelFamily.VELBENIA8000:
                    return GetAvailableStatisticsForCoffeeMachine8000Er(coffeeMachineModel);

                // Talraro1000 is the only family whose builder tests for one specific model,
                // NICR1040.
                case TalraroModelFamily.Talraro1000:
                    return GetAvailableStatisticsForCoffeeMachine1000Er(coffeeMachineModel);

                // Both families fall through to one builder, which adjusts its list by calling
                // Is79XModel on the model passed in.
                case TalraroModelFamily.Talraro700:
                case TalraroModelFamily.Talraro79X:
                    return GetAvailableStatisticsForCoffeeMachine700Er(coffeeMachineModel);

                // The 600 builder takes no model, so every model routed here gets an identical
                // list.
                case TalraroModelFamily.Talraro600:
                    return GetAvailableStatisticsForCoffeeMachine600Er();

                // Talraro900 and Talraro900Light share one parameterless builder, so any change to
                // it applies to both families alike.
                case TalraroModelFamily.Talraro900:
                case TalraroModelFamily.Talraro900Light:
                    return GetAvailableStatisticsForCoffeeMachine900Er();
                // Any family without a case gets a statistics object to which nothing is added
                // here; callers then see no recipe or maintenance entries rather than an
                // exception.
                default:
                    return new CoffeeMachineStatistics();
            }
        }

        /// <summary>
        /// Builds the 8000 list with collection initializers. Writing RecipeStatistic = { ... } and
        /// MaintenanceItems = { ... } calls Add on the collections the constructor already created,
        /// so both properties must be non-null after construction or this throws. Recipe ids run
        /// 200 to 210, then 213 to 216 and 219 to 221, giving 18 entries in the listed order; ids
        /// 211, 212, 217 and 218 are not read for this family. The filter maintenance entry passes
        /// null as fifth argument and command 642 as sixth, where other builders pass 101 or 105.
        /// </summary>
        private static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine8000Er(
            CoffeeMachineModel coffeeMachineModel)
        {
            // Resolved on each call rather than cached, so each build uses whatever
            // ILocalizationService is registered at that moment, and GetRequiredService throws if
            // none is. The returned strings are stored in the items, so a later language change is
            // only reflected once the statistics are built again.
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // The four maintenance entries each pair two read commands: 600/601, 610/611, 620/621
            // and 640/641. Every builder in this class uses these same pairs with the same title
            // and warning keys.
            return new CoffeeMachineStatistics
            {
                RecipeStatistic =
                {
                    new RecipeStatisticItem(localizationService.GetString("App_Espresso"),
                        new TalraroReadCommand(200)),
                    new RecipeStatisticItem(localizationService.GetString("App_Kaffee"),
                        new TalraroReadCommand(201)),
                    new RecipeStatisticItem(localizationService.GetString("App_Americano"),
                        new TalraroReadCommand(202)),
                    new RecipeStatisticItem(localizationService.GetString("App_Cappuccino"),
                        new TalraroReadCommand(203)),
                    new RecipeStatisticItem(localizationService.GetString("App_Caffellatte"),
                        new TalraroReadCommand(204)),
                    new RecipeStatisticItem(localizationService.GetString("App_Macchiato"),
                        new TalraroReadCommand(205)),
                    new RecipeStatisticItem(localizationService.GetString("App_WarmeMilch"),
                        new TalraroReadCommand(206)),
                    new RecipeStatisticItem(localizationService.GetString("App_Wasser"),
                        new TalraroReadCommand(207)),
                    new RecipeStatisticItem(localizationService.GetString("App_MyCoffee"),
                        new TalraroReadCommand(208)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Dampfbezuege"),
                        new TalraroReadCommand(209)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Pulverbezüge"),
                        new TalraroReadCommand(210)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_BezuegeTotal"),
                        new TalraroReadCommand(213)),
                    new RecipeStatisticItem(
                        localizationService.GetString("App_Statistic_ReinigungenKaffeesystem"),
                        new TalraroReadCommand(214)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_ReinigungenAufschaeumer"),
                        new TalraroReadCommand(215)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Spuelvorgaenge"),
                        new TalraroReadCommand(216)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Filterwechsel"),
                        new TalraroReadCommand(219)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Entkalken"),
                        new TalraroReadCommand(220)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_ProduktebezuegeUeberApp"),
                        new TalraroReadCommand(221)),
                },
                MaintenanceItems =
                {
                    new MaintenanceItem(localizationService.GetString("App_Maintenance_Entkalkung_Titel"),
                        localizationService.GetString("App_Maintenance_Entkalkung_Warnung"),
                        new TalraroReadCommand(600),
                        new TalraroReadCommand(601)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Warnung"),
                        new TalraroReadCommand(610),
                        new TalraroReadCommand(611)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Warnung"),
                        new TalraroReadCommand(620),
                        new TalraroReadCommand(621)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_Filterwechsel_Titel"),
                        localizationService.GetString("App_Maintenance_Filterwechsel_Warnung"),
                        new TalraroReadCommand(640),
                        new TalraroReadCommand(641), null, new TalraroReadCommand(642)),
                }
            };
        }

        /// <summary>
        /// Builds the 1000 list with explicit Add calls, which allows the NICR1040 check partway
        /// through. The ids differ from the 8000 layout: 201 is labeled Lungo, 210 is skipped, and
        /// steam counts start at 211 instead of 209. With every entry present the list has 24
        /// recipe items; for NICR1040 it has 23.
        /// </summary>
        private static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine1000Er(
            CoffeeMachineModel coffeeMachineModel)
        {
            // Same per-call lookup as in the other builders; without a registered
            // ILocalizationService this throws before any entry is built.
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // Starts from a freshly constructed object and appends to it, so the order of the Add
            // calls below is exactly the order of RecipeStatistic.
            CoffeeMachineStatistics coffeeMachineStatistics = new CoffeeMachineStatistics();
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Espresso"),
                new TalraroReadCommand(200))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Lungo"),
                new TalraroReadCommand(201))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Americano"),
                new TalraroReadCommand(202))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Cappuccino"),
                new TalraroReadCommand(203))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Caffellatte"),
                new TalraroReadCommand(204))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Macchiato"),
                new TalraroReadCommand(205))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_WarmeMilch"),
                new TalraroReadCommand(206))
            );
            // NICR1040 gets no hot-milk entry, so id 207 is never read for it. Later entries keep
            // their fixed ids, so skipping this item shifts list positions but not command ids;
            // Milchschaum (208) is at index 8 normally and at index 7 for NICR1040.
            if (coffeeMachineModel != CoffeeMachineModel.NICR1040)
            {
                coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                    localizationService.GetString("App_HeisseMilch"),
                    new TalraroReadCommand(207))
                );
            }

            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Milchschaum"),
                new TalraroReadCommand(208))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Wasser"),
                new TalraroReadCommand(209))
            );
            // Steam and powder counts are 211 and 212 here, where the 8000 and 900 builders use
            // 209 and 210 for the same labels.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Dampfbezuege"),
                new TalraroReadCommand(211))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Pulverbezüge"),
                new TalraroReadCommand(212))
            );
            // One-cup, two-cup and total counts are 213, 214 and 215 in this list; the 900 builder
            // reads the same three labels with 211, 212 and 213.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Bezuege1Tasse"),
                new TalraroReadCommand(213))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Bezuege2Tasse"),
                new TalraroReadCommand(214))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_BezuegeTotal"),
                new TalraroReadCommand(215))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_ReinigungenKaffeesystem"),
                new TalraroReadCommand(216))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_ReinigungenAufschaeumer"),
                new TalraroReadCommand(217))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Spuelvorgaenge"),
                new TalraroReadCommand(218))
            );
            // Frother rinse and filter rinse counts (219, 220) appear here and in the 900 builder
            // (217, 218) but not in the 8000, 700 or 600 lists.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_SpuelenAufschaeumer"),
                new TalraroReadCommand(219))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_SpuelenFilter"),
                new TalraroReadCommand(220))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Filterwechsel"),
                new TalraroReadCommand(221))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_Entkalken"),
                new TalraroReadCommand(222))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_ProduktebezuegeUeberApp"),
                new TalraroReadCommand(223))
            );
            // Id 224 with the Kanne label is the highest recipe id in this class and occurs only
            // in this builder.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Statistic_ProduktebezuegeKanne"),
                new TalraroReadCommand(224))
            );

            // Maintenance entries reuse the id pairs shared by every family; only the filter
            // entry's sixth argument varies between builders.
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_Entkalkung_Titel"),
                localizationService.GetString("App_Maintenance_Entkalkung_Warnung"),
                new TalraroReadCommand(600), new TalraroReadCommand(601))
            );
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Titel"),
                localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Warnung"),
                new TalraroReadCommand(610), new TalraroReadCommand(611))
            );
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Titel"),
                localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Warnung"),
                new TalraroReadCommand(620), new TalraroReadCommand(621))
            );
            // The filter entry passes null and command 101 as fifth and sixth arguments; the 900
            // builder also uses 101, while the 8000 builder uses 642 and the 700 and 600 builders
            // use 105.
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_Filterwechsel_Titel"),
                localizationService.GetString("App_Maintenance_Filterwechsel_Warnung"),
                new TalraroReadCommand(640),
                new TalraroReadCommand(641), null, new TalraroReadCommand(101))
            );

            // Returned as appended, with no further filtering or sorting.
            return coffeeMachineStatistics;
        }

        /// <summary>
        /// Builds the list for both the 700 and 79X families. Recipe ids 200 to 208 are read
        /// without gaps apart from the optional Cappuccino, and no usage, cleaning or rinse
        /// counters are added, so this list is much shorter than the 8000, 900 and 1000 ones. A
        /// model for which Is79XModel is true gets 8 recipe items, any other model 9.
        /// </summary>
        private static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine700Er(
            CoffeeMachineModel coffeeMachineModel)
        {
            // Looked up on each call, as in the other builders.
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            CoffeeMachineStatistics coffeeMachineStatistics = new CoffeeMachineStatistics();
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Espresso"),
                new TalraroReadCommand(200))
            );
            // Only the label of id 201 depends on Is79XModel, Kaffee for a true result and Creme
            // otherwise; the command id stays 201 in both cases.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString(coffeeMachineModel.Is79XModel() ? "App_Kaffee" : "App_Creme"),
                new TalraroReadCommand(201))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Lungo"),
                new TalraroReadCommand(202))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Americano"),
                new TalraroReadCommand(203))
            );
            // Cappuccino (204) is left out when Is79XModel is true. Later entries keep their ids,
            // so for such a model Macchiato (205) sits at index 4 instead of 5.
            if (!coffeeMachineModel.Is79XModel())
            {
                coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                    localizationService.GetString("App_Cappuccino"),
                    new TalraroReadCommand(204))
                );
            }

            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Macchiato"),
                new TalraroReadCommand(205))
            );
            // This builder labels 206 as Milch, as do the 600 and 900 builders, whereas the 8000
            // and 1000 builders label 206 as WarmeMilch.
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Milch"),
                new TalraroReadCommand(206))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_Wasser"),
                new TalraroReadCommand(207))
            );
            coffeeMachineStatistics.RecipeStatistic.Add(new RecipeStatisticItem(
                localizationService.GetString("App_MyCoffee"),
                new TalraroReadCommand(208))
            );

            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_Entkalkung_Titel"),
                localizationService.GetString("App_Maintenance_Entkalkung_Warnung"),
                new TalraroReadCommand(600), new TalraroReadCommand(601))
            );
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Titel"),
                localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Warnung"),
                new TalraroReadCommand(610), new TalraroReadCommand(611))
            );
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Titel"),
                localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Warnung"),
                new TalraroReadCommand(620), new TalraroReadCommand(621))
            );
            // The filter entry's sixth argument is 105, the same value the 600 builder uses.
            coffeeMachineStatistics.MaintenanceItems.Add(new MaintenanceItem(
                localizationService.GetString("App_Maintenance_Filterwechsel_Titel"),
                localizationService.GetString("App_Maintenance_Filterwechsel_Warnung"),
                new TalraroReadCommand(640),
                new TalraroReadCommand(641), null, new TalraroReadCommand(105))
            );

            return coffeeMachineStatistics;
        }

        /// <summary>
        /// The 600 list takes no model, so every model routed here gets the same seven recipe
        /// entries: 200, 201, 203, 204, 206, 207 and 208. Because 202 and 205 are skipped, list
        /// positions stop matching id minus 200 after the second entry; Americano, for example, is
        /// id 203 at index 2.
        /// </summary>
        private static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine600Er()
        {
            // Resolved on every call, like in the other builders, and throws if no
            // ILocalizationService is registered.
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // Uses collection initializers, which rely on the constructor having created
            // RecipeStatistic and MaintenanceItems; the maintenance block matches the 700 builder
            // exactly, including 105 on the filter entry.
            return new CoffeeMachineStatistics
            {
                RecipeStatistic =
                {
                    new RecipeStatisticItem(localizationService.GetString("App_Espresso"),
                        new TalraroReadCommand(200)),
                    new RecipeStatisticItem(localizationService.GetString("App_Kaffee"),
                        new TalraroReadCommand(201)),
                    new RecipeStatisticItem(localizationService.GetString("App_Americano"),
                        new TalraroReadCommand(203)),
                    new RecipeStatisticItem(localizationService.GetString("App_Cappuccino"),
                        new TalraroReadCommand(204)),
                    new RecipeStatisticItem(localizationService.GetString("App_Milch"),
                        new TalraroReadCommand(206)),
                    new RecipeStatisticItem(localizationService.GetString("App_Wasser"),
                        new TalraroReadCommand(207)),
                    new RecipeStatisticItem(localizationService.GetString("App_MyCoffee"),
                        new TalraroReadCommand(208))

                },
                MaintenanceItems =
                {
                    new MaintenanceItem(localizationService.GetString("App_Maintenance_Entkalkung_Titel"),
                        localizationService.GetString("App_Maintenance_Entkalkung_Warnung"),
                        new TalraroReadCommand(600),
                        new TalraroReadCommand(601)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Warnung"),
                        new TalraroReadCommand(610),
                        new TalraroReadCommand(611)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Warnung"),
                        new TalraroReadCommand(620),
                        new TalraroReadCommand(621)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_Filterwechsel_Titel"),
                        localizationService.GetString("App_Maintenance_Filterwechsel_Warnung"),
                        new TalraroReadCommand(640),
                        new TalraroReadCommand(641), null, new TalraroReadCommand(105)),
                }
            };
        }

        /// <summary>
        /// Shared by Talraro900 and Talraro900Light, and since it takes no model the two families
        /// cannot differ here. Recipe ids run without gaps from 200 to 221, giving 22 entries. It
        /// reads 211, 212, 217 and 218, which the 8000 list skips, and every id used in both lists
        /// carries the same label in both, except 206, labeled Milch here and WarmeMilch there.
        /// </summary>
        private static CoffeeMachineStatistics GetAvailableStatisticsForCoffeeMachine900Er()
        {
            // Per-call lookup; a missing registration throws here before the object below is
            // created.
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // Filled through collection initializers, so RecipeStatistic and MaintenanceItems must
            // already exist after construction; the filter entry ends with null and command 101,
            // as in the 1000 builder.
            return new CoffeeMachineStatistics
            {
                RecipeStatistic =
                {
                    new RecipeStatisticItem(localizationService.GetString("App_Espresso"),
                        new TalraroReadCommand(200)),
                    new RecipeStatisticItem(localizationService.GetString("App_Kaffee"),
                        new TalraroReadCommand(201)),
                    new RecipeStatisticItem(localizationService.GetString("App_Americano"),
                        new TalraroReadCommand(202)),
                    new RecipeStatisticItem(localizationService.GetString("App_Cappuccino"),
                        new TalraroReadCommand(203)),
                    new RecipeStatisticItem(localizationService.GetString("App_Caffellatte"),
                        new TalraroReadCommand(204)),
                    new RecipeStatisticItem(localizationService.GetString("App_Macchiato"),
                        new TalraroReadCommand(205)),
                    new RecipeStatisticItem(localizationService.GetString("App_Milch"),
                        new TalraroReadCommand(206)),
                    new RecipeStatisticItem(localizationService.GetString("App_Wasser"),
                        new TalraroReadCommand(207)),
                    new RecipeStatisticItem(localizationService.GetString("App_MyCoffee"),
                        new TalraroReadCommand(208)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Dampfbezuege"),
                        new TalraroReadCommand(209)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Pulverbezüge"),
                        new TalraroReadCommand(210)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Bezuege1Tasse"),
                        new TalraroReadCommand(211)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Bezuege2Tasse"),
                        new TalraroReadCommand(212)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_BezuegeTotal"),
                        new TalraroReadCommand(213)),
                    new RecipeStatisticItem(
                        localizationService.GetString("App_Statistic_ReinigungenKaffeesystem"),
                        new TalraroReadCommand(214)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_ReinigungenAufschaeumer"),
                        new TalraroReadCommand(215)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Spuelvorgaenge"),
                        new TalraroReadCommand(216)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_SpuelenAufschaeumer"),
                        new TalraroReadCommand(217)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_SpuelenFilter"),
                        new TalraroReadCommand(218)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Filterwechsel"),
                        new TalraroReadCommand(219)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_Entkalken"),
                        new TalraroReadCommand(220)),
                    new RecipeStatisticItem(localizationService.GetString("App_Statistic_ProduktebezuegeUeberApp"),
                        new TalraroReadCommand(221)),
                },
                MaintenanceItems =
                {
                    new MaintenanceItem(localizationService.GetString("App_Maintenance_Entkalkung_Titel"),
                        localizationService.GetString("App_Maintenance_Entkalkung_Warnung"),
                        new TalraroReadCommand(600),
                        new TalraroReadCommand(601)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungBruehgruppe_Warnung"),
                        new TalraroReadCommand(610),
                        new TalraroReadCommand(611)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Titel"),
                        localizationService.GetString("App_Maintenance_ReinigungAufschaeumer_Warnung"),
                        new TalraroReadCommand(620),
                        new TalraroReadCommand(621)),
                    new MaintenanceItem(
                        localizationService.GetString("App_Maintenance_Filterwechsel_Titel"),
                        localizationService.GetString("App_Maintenance_Filterwechsel_Warnung"),
                        new TalraroReadCommand(640),
                        new TalraroReadCommand(641), null, new TalraroReadCommand(101)),
                }
            };
        }
    }
}

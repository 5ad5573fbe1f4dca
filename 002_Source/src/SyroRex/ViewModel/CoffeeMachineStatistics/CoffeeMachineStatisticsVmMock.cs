/*
 * Stands in for the statistics view model with fixed sample figures instead of machine data. The
 * titles come from AppStrings, while the counters, serial number, recipe rows and status bars are
 * literal values. Nothing is filled until Init runs: before that the titles are null, the counters
 * are 0 and both lists are empty.
 */
using SyroRex.Model.CoffeeMachine;
using SyroRex.Resources.Strings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyroRex.ViewModel.CoffeeMachineStatistics
{
    public class CoffeeMachineStatisticsVmMock : ICoffeeMachineStatisticsVm
    {
        
        /// <summary>
        /// Created empty at construction and filled by Init; it has a setter, so a caller can swap
        /// in another list.
        /// </summary>
        public List<RecipeStatisticItem> CoffeeRecipeStatistics { get; set; } = new List<RecipeStatisticItem>();



        /// <summary>
        /// Get-only, so the list can only be changed in place; Init appends to it.
        /// </summary>
        public List<StatisticsStatusBarItem> StatisticsStatusBarItems { get; } = new List<StatisticsStatusBarItem>();



        public string StatisticsMainTitle { get; set; }
        public string CoffeesMadeTotalTitle { get; set; }
        public int CoffeesMadeTotal { get; set; }
        public string CoffeesMadeTotalTodayTitle { get; set; }
        public int CoffeesMadeToday { get; set; }
        public string StatisticsTotalLabel { get; set; }
        public string LastErrorCodeTitle { get; set; }
        public int LastErrorCode { get; set; }
        public string LastErrorCodeItemTitle { get; set; }
        public string SerialNumber { get; set; }
        public string SerialNumberTitle { get; set; }

        /// <summary>
        /// Completes synchronously. Each call appends again, so calling it twice gives 18 recipe
        /// rows and 6 status bars.
        /// </summary>
        public async Task Init()
        {
            StatisticsMainTitle = AppStrings.App_CoffeeMachine_Statistics_Main_Title;
            CoffeesMadeTotalTitle = AppStrings.App_CoffeeMachine_Statistics_Coffees_Made_Total_Title;
            CoffeesMadeTotal = 423;
            CoffeesMadeTotalTodayTitle = AppStrings.App_CoffeeMachine_Statistics_Coffees_Made_Today_Title;
            CoffeesMadeToday = 28;
            StatisticsTotalLabel = AppStrings.App_CoffeeMachine_Statistics_Coffee_Recipe_Statistics_Total_Title;
            LastErrorCodeTitle = AppStrings.App_CoffeeMachine_Statistics_Last_Error_Code_Title;
            LastErrorCode = 17;
            LastErrorCodeItemTitle = AppStrings.App_CoffeeMachine_Statistics_Last_Error_Code_Item_Title;
            SerialNumber = "DASDJZ85320674Q";
            SerialNumberTitle = AppStrings.App_CoffeeMachine_Statistics_Serial_Number_Title;



            // Nine sample recipe rows with literal, untranslated names, each paired with two
            // counts.
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Espresso", 36, 6));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Kaffee", 49, 2));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Caffe Americano", 6, 0));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Cappuccino", 125, 8));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Caffe Latte", 14, 0));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Latte Macchiato", 89, 4));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Milch", 16, 1));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Heisswasser", 67, 4));
            CoffeeRecipeStatistics.Add(new RecipeStatisticItem("Mein Kaffee", 21, 3));

            // Three sample bars. Only the second is red and has the warning icon set, and all
            // three comment texts are literal.
            StatisticsStatusBarItems.Add(new StatisticsStatusBarItem("Filterwechsel", 46, StatisticsStatusBarColorType.Green, "Bei rot Bitte wechseln Sie den Filter! Ansonsten gefärden Sie Ihre Garantieansprüche.", false));
            StatisticsStatusBarItems.Add(new StatisticsStatusBarItem("Entkalkung", 46, StatisticsStatusBarColorType.Red, "Bei rot Bitte entkalken Sie des Gerät! Ansonsten gefärden Sie Ihre Garantieansprüche.", true));
            StatisticsStatusBarItems.Add(new StatisticsStatusBarItem("Reinigung", 36, StatisticsStatusBarColorType.Green, "Bei rot Bitte reinigen Sie das Gerät! Ansonsten gefärden Sie Ihre Garantieansprüche.", false));
            

            // Keeps the method async without any real awaited work.
            await Task.CompletedTask;
        }
    }
}

/*
 * Holds a coffee machine's statistics as plain data: a container with a serial number, a list of
 * maintenance entries and a list of per-recipe counts. Each entry can be built from values already
 * known, from TalraroReadCommand objects, or from both. The constructors only store what they are
 * given, and nothing here issues a command. Both lists are created together with the container, so
 * they can be filled but not replaced.
 */
using System.Collections.Generic;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeMachine
{
    public class CoffeeMachineStatistics
    {
        /// <summary>
        /// Get-only and initialized inline, so callers can add to or clear the list but can never
        /// set it to null.
        /// </summary>
        public List<MaintenanceItem> MaintenanceItems { get; } = new List<MaintenanceItem>();
        public List<RecipeStatisticItem> RecipeStatistic { get; } = new List<RecipeStatisticItem>();

        /// <summary>
        /// Has no default and stays null until assigned.
        /// </summary>
        public string SerialNumber { get; set; }
    }

    public class MaintenanceItem 
    {

        /// <summary>
        /// Value-only constructor: every command property stays null, so this entry carries no read
        /// command at all.
        /// </summary>
        public MaintenanceItem(string maintenanceTitle, string maintenanceDescription, int statusInPercent, bool maintenanceNessary, bool maintenanceStatus)
        {
            StatusInPercent = statusInPercent;
            MaintenanceNessary = maintenanceNessary;
            MaintenanceStatus = maintenanceStatus;
            MaintenanceTitle = maintenanceTitle;
            MaintenanceDescription = maintenanceDescription;
        }

        /// <summary>
        /// Command-only constructor: StatusInPercent stays 0 and both flags stay false until
        /// assigned. dependentSettingCommand defaults to null, and this is the only constructor
        /// that sets DependendSettingCommand.
        /// </summary>
        public MaintenanceItem(string maintenanceTitle, string maintenanceDescription, TalraroReadCommand statusInPercentCommand, TalraroReadCommand maintenanceNessaryCommand, TalraroReadCommand maintenanceStatusCommand, TalraroReadCommand dependentSettingCommand = null)
        {
            MaintenanceTitle = maintenanceTitle;
            MaintenanceDescription = maintenanceDescription;
            StatusInPercentCommand = statusInPercentCommand;
            MaintenanceNessaryCommand = maintenanceNessaryCommand;
            MaintenanceStatusCommand = maintenanceStatusCommand;
            DependendSettingCommand = dependentSettingCommand;

        }

        /// <summary>
        /// Sets the values and their three commands but leaves DependendSettingCommand null.
        /// </summary>
        public MaintenanceItem(string maintenanceTitle, string maintenanceDescription, int statusInPercent, bool maintenanceNessary, bool maintenanceStatus, TalraroReadCommand statusInPercentCommand, TalraroReadCommand maintenanceNessaryCommand, TalraroReadCommand maintenanceStatusCommand)
        {
            StatusInPercent = statusInPercent;
            MaintenanceNessary = maintenanceNessary;
            MaintenanceStatus = maintenanceStatus;
            StatusInPercentCommand = statusInPercentCommand;
            MaintenanceNessaryCommand = maintenanceNessaryCommand;
            MaintenanceStatusCommand = maintenanceStatusCommand;
            MaintenanceTitle = maintenanceTitle;
            MaintenanceDescription = maintenanceDescription;
        }

        /// <summary>
        /// Takes only two commands, so MaintenanceStatusCommand and DependendSettingCommand stay
        /// null; code that reads them must allow for null.
        /// </summary>
        public MaintenanceItem(string maintenanceTitle, string maintenanceDescription, TalraroReadCommand statusInPercentCommand, TalraroReadCommand maintenanceNessaryCommand)
        {
            MaintenanceTitle = maintenanceTitle;
            MaintenanceDescription = maintenanceDescription;
            StatusInPercentCommand = statusInPercentCommand;
            MaintenanceNessaryCommand = maintenanceNessaryCommand;
        }

        public TalraroReadCommand StatusInPercentCommand { get; set; }
        public TalraroReadCommand MaintenanceNessaryCommand { get; set; }
        public TalraroReadCommand MaintenanceStatusCommand { get; set; }
        public TalraroReadCommand DependendSettingCommand { get; set; }

        /// <summary>
        /// Title and description are get-only, so they are fixed by whichever constructor ran.
        /// </summary>
        public string MaintenanceTitle { get; }
        public string MaintenanceDescription { get; }
        public int StatusInPercent { get; set; }
        public bool MaintenanceNessary { get; set; }
        public bool MaintenanceStatus { get; set; }

        /// <summary>
        /// No constructor sets this, so every entry starts not hidden (false).
        /// </summary>
        public bool IsHidden { get; set; }
    }

    public class RecipeStatisticItem
    {
        /// <summary>
        /// NumberMadeToday stays 0 and HasTodayStatistic stays false, so a 0 today-count from this
        /// constructor is not a real figure; check HasTodayStatistic first.
        /// </summary>
        public RecipeStatisticItem(string recipeName, int numberMadeTotal)
        {
            RecipeName = recipeName;
            NumberMadeTotal = numberMadeTotal;
        }

        /// <summary>
        /// The only value constructor that sets HasTodayStatistic to true.
        /// </summary>
        public RecipeStatisticItem(string recipeName, int numberMadeTotal, int numberMadeToday)
        {
            RecipeName = recipeName;
            NumberMadeTotal = numberMadeTotal;
            NumberMadeToday = numberMadeToday;
            HasTodayStatistic = true;
        }

        /// <summary>
        /// Command-only: both counts start at 0 and HasTodayStatistic is false.
        /// </summary>
        public RecipeStatisticItem(string recipeName, TalraroReadCommand talraroCommand)
        {
            RecipeName = recipeName;
            TalraroCommand = talraroCommand;
        }

        /// <summary>
        /// Like the command-only form, but the caller states whether a today-count exists; both
        /// counts still start at 0.
        /// </summary>
        public RecipeStatisticItem(string recipeName, TalraroReadCommand talraroCommand, bool hasTodayStatistic)
        {
            RecipeName = recipeName;
            TalraroCommand = talraroCommand;
            HasTodayStatistic = hasTodayStatistic;
        }

        public TalraroReadCommand TalraroCommand { get; set; }

        public string RecipeName { get; set; }
        public int NumberMadeTotal { get; set; }
        public int NumberMadeToday { get; set; }
        public bool HasTodayStatistic { get; set; }
    }
}

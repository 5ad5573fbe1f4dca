/*
 * Turns a button's string parameter into an aroma pre-selection, sends it through the recipe
 * service and then raises SettingPreSelect for two seconds as confirmation. The three labels are
 * looked up through the inherited Strings indexer.
 */
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.AromaPreSelect;
using SyroRex.Services.RecipeService;
using System;
using System.Threading.Tasks;

namespace SyroRex.ViewModel.AromaPreSelect
{
    using AromaPreSelect = SyroRex.Model.AromaPreSelect.AromaPreSelect;

    public class AromaPreSelectViewModel : BaseViewModel
    {

        private readonly IRecipeService _recipeService;
        /// <summary>
        /// Backing field for the two-second confirmation flag.
        /// </summary>
        private bool _settingPreSelect;

        public AromaPreSelectViewModel(IRecipeService recipeService)
        {
            AromaPreSelectCommand = new RelayCommand<string>(SetAromaPreSelect);
            _recipeService = recipeService;
        }

        public bool SettingPreSelect
        {
            get => _settingPreSelect;
            set
            {
                // Setting the same value again raises no change notification.
                if (value == _settingPreSelect)
                    return;
                _settingPreSelect = value;
                OnPropertyChanged();
            }
        }

        public RelayCommand<string> AromaPreSelectCommand { get; }

        /// <summary>
        /// Runs as async void from the command, so any exception from the service must be caught
        /// here or nothing would observe it.
        /// </summary>
        private async void SetAromaPreSelect(string aromaSelection)
        {
            try
            {
                // Matching is exact and case-sensitive. A null string, or one that matches no
                // case, sends nothing but still reaches the two-second flag.
                switch (aromaSelection)
                {
                    case "MILANO":
                        await _recipeService.SetAromaPreSelect(AromaPreSelect.Milano);
                        break;
                    case "TORINO":
                        await _recipeService.SetAromaPreSelect(AromaPreSelect.Torino);
                        break;
                    case "AREZZO":
                        await _recipeService.SetAromaPreSelect(AromaPreSelect.Arezzo);
                        break;
                }
            }
            catch (Exception)
            {
                // the machine could not be reached: nothing is shown as set
                return;
            }
            // If two calls overlap, the first one's delay ends and clears the flag while the
            // second is still inside its two seconds.
            SettingPreSelect = true;
            await Task.Delay(TimeSpan.FromSeconds(2));
            SettingPreSelect = false;
        }
        public string ArezzoButtonLabel => Strings["App_AromaPreSelect_Arezzo"];
        public string MilanoButtonLabel => Strings["App_AromaPreSelect_Milano"];
        public string TorinoButtonLabel => Strings["App_AromaPreSelect_Torino"];
    }
}

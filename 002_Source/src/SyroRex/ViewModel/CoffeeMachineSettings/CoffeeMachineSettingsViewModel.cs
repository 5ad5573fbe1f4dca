using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Services.CoffeeMachineSettings;
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;

namespace SyroRex.ViewModel.CoffeeMachineSettings
{
    /// <summary>
    /// Shows the settings of the machine that the connector currently has selected, reads them
    /// through the settings service on Init and writes them back through a command.
    /// </summary>
    public class CoffeeMachineSettingsViewModel : BaseViewModel
    {
        private readonly ICoffeeMachineSettingsService _coffeeMachineSettingsService;
        private readonly ICoffeeMachineConnector _connector;
        /// <summary>
        /// Parameterless command that wraps ExecuteWriteSettingCommand.
        /// </summary>
        private ICommand WriteSetting { get; set; }

        public CoffeeMachineSettingsViewModel(ICoffeeMachineSettingsService coffeeMachineSettingsService, ICoffeeMachineConnector connector)
        {
            _coffeeMachineSettingsService = coffeeMachineSettingsService;
            _connector = connector;
            WriteSetting = new RelayCommand(ExecuteWriteSettingCommand);
        }

        public async Task Init()
        {
            Settings = await _coffeeMachineSettingsService.ReadSettings();

        }

        /// <summary>
        /// Passes whatever Settings returns at that moment, null included, to the service.
        /// </summary>
        public void ExecuteWriteSettingCommand()
        {
            _coffeeMachineSettingsService.WriteSettings(Settings);
        }

        public IEnumerable<CoffeeMachineSetting> Settings
        {
            // Read live from the selected machine on each access, and null when no machine is
            // selected.
            get => _connector.SelectedCoffeeMachine?.CoffeeMachineSettings;
            set
            {
            }
        }

       
    }
}

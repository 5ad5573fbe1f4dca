/*
 * Represents a subtitled machine setting that also carries a confirmation text and a send status.
 * Each new instance starts as NoRequestForCommandToBeSent until code changes Status.
 */
namespace SyroRex.Model.CoffeeMachineSettings
{
    public class CoffeeMachineSettingCommand : CoffeeMachineSettingWithSubTitle
    {
        #region Public Fields

        public string ConfirmationText;

        #endregion

        #region Constructors

        public CoffeeMachineSettingCommand()
        {
            Status = SettingsCommandStatus.NoRequestForCommandToBeSent;
        }

        #endregion

        #region Public Properties

        public SettingsCommandStatus Status { get; set; }

        #endregion
    }
}

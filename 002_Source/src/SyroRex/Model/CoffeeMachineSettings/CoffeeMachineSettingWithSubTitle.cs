/*
 * Adds a settable SubTitle to CoffeeMachineSetting; the command and image settings derive from it.
 */
namespace SyroRex.Model.CoffeeMachineSettings
{
    public class CoffeeMachineSettingWithSubTitle : CoffeeMachineSetting
    {
        #region Public Properties

        public string SubTitle { get; set; }

        #endregion
    }
}

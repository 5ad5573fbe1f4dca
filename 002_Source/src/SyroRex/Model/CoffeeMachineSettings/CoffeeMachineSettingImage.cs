/*
 * Defines a subtitled setting type that adds no members beyond the inherited ones.
 */
namespace SyroRex.Model.CoffeeMachineSettings
{
    public class CoffeeMachineSettingImage : CoffeeMachineSettingWithSubTitle
    {
        #region Constructors

        public CoffeeMachineSettingImage()
        {    
        }

        #endregion        
    }
}

namespace SyroRex.Model.CoffeeMachineSettings
{
    public enum TimeType
    {
        /// <summary>One number: minutes since midnight.</summary>
        OneAddress,

        /// <summary>Hours on the setting's command, minutes on its minutes command.</summary>
        TwoAddresses
    }
}

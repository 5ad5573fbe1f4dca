/*
 * States of a settings command: not requested, requested, sent, or failed.
 */
namespace SyroRex.Model.CoffeeMachineSettings
{
    public enum SettingsCommandStatus
    {
        NoRequestForCommandToBeSent,
        RequestForCommandToBeSent,
        CommandSent,
        CommandFailed
    }
}

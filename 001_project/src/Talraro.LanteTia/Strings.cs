/*
 * Holds the messages that PayloadExchangeTask.Execute throws for a wrong command, a wrong echoed
 * challenge and a failed check of the answer.
 */
namespace Talraro.LanteTia
{
    /// <summary>
    /// The texts of the library
    /// </summary>
    internal static class Strings
    {
        internal static string CoffeeMachine_Connection_Description_InvalidResponse_CommandNotFound => "The coffee machine answered with another command.";

        internal static string CoffeeMachine_Connection_Description_InvalidResponse_ChallengeMismatch => "The coffee machine answered another challenge.";

        internal static string CoffeeMachine_Connection_Description_InvalidResponse_ResponseDefinitionMismatch => "The answer of the coffee machine does not match its check.";
    }
}

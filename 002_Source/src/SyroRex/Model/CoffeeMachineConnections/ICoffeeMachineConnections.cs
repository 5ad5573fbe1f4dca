/*
 * Exposes a list of coffee machine connections.
 */
using System.Collections.Generic;

namespace SyroRex.Model.CoffeeMachineConnections
{
    internal interface ICoffeeMachineConnections
    {
        List<CoffeeMachineConnection> MachineConnections { get; }
    }
}

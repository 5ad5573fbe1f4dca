/*
 * Wraps a list of machine connections for ICoffeeMachineConnections. The property cannot be
 * reassigned, but the list itself stays mutable. One constructor stores the caller's list, so both
 * sides share changes; the other starts with an empty list.
 */
using System.Collections.Generic;

namespace SyroRex.Model.CoffeeMachineConnections
{
    internal class CoffeeMachineConnections : ICoffeeMachineConnections
    {
        #region Constructors

        public CoffeeMachineConnections(List<CoffeeMachineConnection> machineConnections)
        {
            MachineConnections = machineConnections;
        }

        public CoffeeMachineConnections()
        {
            MachineConnections = new List<CoffeeMachineConnection>();
        }

        #endregion

        #region Public Properties

        public List<CoffeeMachineConnection> MachineConnections { get; }
        #endregion
    }
}

/*
 * Models one machine connection, exposing only a read-only ConnectionName.
 */
namespace SyroRex.Model.CoffeeMachineConnections
{
    internal class CoffeeMachineConnection
    {
        #region Public Properties

        public string ConnectionName { get; }

        #endregion
    }
}

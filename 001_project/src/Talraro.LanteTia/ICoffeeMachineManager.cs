using System;
using System.Collections.Generic;

namespace Talraro.LanteTia
{
    /// <summary>
    /// Finds the coffee machines of a customer and keeps the one selected connected
    /// </summary>
    public interface ICoffeeMachineManager<T> : IDisposable where T : class, ICoffeeMachine
    {
        /// <summary>
        /// Gets or sets the selected machine; it is stored and connected while the manager is not suspended
        /// </summary>
        T Selected { get; set; }

        /// <summary>
        /// Gets the machines found with the vendor and customer id
        /// </summary>
        IReadOnlyList<T> Peripherals { get; }

        /// <summary>
        /// Occurs when a machine was found or lost
        /// </summary>
        event EventHandler PeripheralsChanged;

        ushort CustomerId { get; }

        bool IsSuspended { get; }

        void Suspend();

        void Resume();
    }
}

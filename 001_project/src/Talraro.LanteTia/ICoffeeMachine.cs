using System;
using System.Threading.Tasks;
using Arendi.BleLibrary.Extention;

namespace Talraro.LanteTia {
    /// <summary>
    /// A coffee machine as the tasks and the <see cref="CoffeeMachineManager{T}" /> use it.
    /// </summary>
    public interface ICoffeeMachine : IManagedPeripheral {
        /// <summary>
        /// Occurs when a frame is received from the machine.
        /// </summary>
        event EventHandler<FrameReceivedEventArgs> FrameReceived;

        /// <summary>
        /// Occurs when the status of the machine changed.
        /// </summary>
        event EventHandler<StatusUpdatedEventArgs> StatusUpdated;

        /// <summary>
        /// Gets the status flags.
        /// </summary>
        uint Status { get; }

        /// <summary>
        /// Transmits the frame to the machine.
        /// </summary>
        Task TransmitFrame(Frame frame);

        /// <summary>
        /// Updates the status of the machine.
        /// </summary>
        void UpdateStatus(uint status, bool triggerEvent);

        /// <summary>
        /// Executes a task in the queue of the machine.
        /// </summary>
        Task RunAsync(ICoffeeMachineTask task);
    }
}

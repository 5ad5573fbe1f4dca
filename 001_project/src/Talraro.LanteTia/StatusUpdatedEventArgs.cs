/*
 * Carries a status change as event data, holding the previous and new 32-bit status values that
 * only the constructor sets.
 */
using System;
using Android.Runtime;
using Android.Bluetooth;

namespace Talraro.LanteTia
{
    public class StatusUpdatedEventArgs : EventArgs
    {
        public StatusUpdatedEventArgs(UInt32 previousStatus, UInt32 newStatus)
        {
            this.PreviousStatus = previousStatus;
            this.NewStatus = newStatus;
        }

        public UInt32 PreviousStatus { get; private set; }

        public UInt32 NewStatus { get; private set; }

    }
}

/*
 * Extends CoffeeMachine with read and write helpers that each wrap a Frame in a task object, run
 * it through RunAsync, and turn any exception into false or null. Equality and hashing use Name
 * without regard to case.
 */
using Arendi.BleLibrary;
using Arendi.BleLibrary.Extention;
using Arendi.BleLibrary.Remote;
using Talraro.LanteTia;
using System;
using System.Threading.Tasks;

namespace SyroRex.Droid.CoffeeMachineConnector
{
	public class BleCoffeeMachine : CoffeeMachine
	{
		public BleCoffeeMachine(Uuid uuid) : base(uuid)
		{
		}

		public BleCoffeeMachine(IPeripheral peripheral) : base(peripheral)
		{
		}

		public async Task<bool> WriteDataToCoffeeMachine(Frame frame, int? timeoutInMs = null)
		{
			try
			{
				var taskWriteData = new BleCoffeeMachineTaskWriteData( frame, timeoutInMs);
				await this.RunAsync(taskWriteData);
				// Counts as success only when a response exists and its Command equals
				// Acknowledge; a missing response counts as failure.
				return taskWriteData.Response != null && taskWriteData.Response.Command == BleCoffeeMachineTaskWriteData.Acknowledge;
			}
			catch (Exception)
			{
			}
			return false;
		}

        public async Task<byte[]> ReadDataFromCoffeeMachine(Frame frame)
        {
            try
            {
                var taskReadData = new BleCoffeeMachineTaskReadData(frame);
				await this.RunAsync(taskReadData);
				// On an exception this returns null, so callers cannot tell a failure apart from a
				// null Result.
				return taskReadData.Result;
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected bool Equals(CoffeeMachine other)
        {
			return other?.Name?.Equals(Name, StringComparison.OrdinalIgnoreCase) ?? false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so a subclass instance never equals a BleCoffeeMachine.
            if (obj.GetType() != typeof(BleCoffeeMachine)) return false;
            return Equals((CoffeeMachine)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparison as Equals, so equal names hash alike; a
            // null Name hashes like an empty one.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty);
        }
    }
}

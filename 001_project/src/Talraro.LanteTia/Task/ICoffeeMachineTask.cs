/*
 * Unit of work run on an ICoffeeMachine, with a timeout, completion event and settable exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Talraro.LanteTia
{
    public interface ICoffeeMachineTask
    {
        int Timeout { get; }
        AutoResetEvent Done { get; }
        Exception Exception { get; set; }
        Task Execute(ICoffeeMachine coffeeMachine);
    }
}

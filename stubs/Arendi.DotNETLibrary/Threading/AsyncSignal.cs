// Stand-in for Arendi.DotNETLibrary's threading helpers: an awaitable auto-reset signal, as the BLE stack uses it.
using System.Threading;
using System.Threading.Tasks;

namespace Arendi.DotNETLibrary.Threading
{
    public sealed class AsyncSignal
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(0, 1);

        /// <summary>Sets the signal; one waiter, now or later, is released.</summary>
        public void Set()
        {
            lock (_semaphore)
            {
                if (_semaphore.CurrentCount == 0)
                {
                    _semaphore.Release();
                }
            }
        }

        /// <summary>Waits for the signal; false when the time ran out first.</summary>
        public Task<bool> WaitAsync(int milliseconds)
        {
            return _semaphore.WaitAsync(milliseconds);
        }
    }
}

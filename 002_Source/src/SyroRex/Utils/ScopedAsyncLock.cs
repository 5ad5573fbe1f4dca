/*
 * Wraps a shared SemaphoreSlim so that a using block releases what LockAsync acquired.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SyroRex.Utils
{
	public class ScopedAsyncLock : IDisposable
	{
		readonly SemaphoreSlim _sem;

		public ScopedAsyncLock(SemaphoreSlim sem)
		{
			_sem = sem;
		}

		public Task LockAsync()
		{
			return _sem.WaitAsync();
		}

		/// <summary>
		/// Always releases, so call it only after LockAsync has been awaited.
		/// </summary>
		public void Dispose()
		{
			_sem.Release();
		}
	}
}

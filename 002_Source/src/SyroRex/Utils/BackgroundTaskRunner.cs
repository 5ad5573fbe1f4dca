/*
 * Starts an async delegate on the thread pool without waiting for it, and reports Running, then
 * Completed or Failed, through StatusChanged.
 */
using System;
using System.Threading.Tasks;

namespace SyroRex.Utils
{
    public class BackgroundTaskRunner : IBackgroundTaskRunner
    {
        public event EventHandler<BackgroundTaskEventArgs> StatusChanged;

        public void RunInBackground(Func<Task> backgroundTask)
        {
            
#pragma warning disable AsyncFixer03
            // The task from Task.Run is not kept, so the caller returns at once and learns the
            // outcome only from StatusChanged, raised on a pool thread; a null delegate ends up as
            // Failed.
            Task.Run(async () =>
            {
                try
                {
                    OnStatusChanged(BackgroundTaskStatus.Running);
                    await backgroundTask();
                    OnStatusChanged(BackgroundTaskStatus.Completed);
                }
                catch (Exception error)
                {
                    // This also catches exceptions thrown by a Running or Completed handler, so
                    // Failed can follow Completed.
                    OnStatusChanged(BackgroundTaskStatus.Failed, error);
                }
            });
#pragma warning restore AsyncFixer03
        }

        private void OnStatusChanged(BackgroundTaskStatus status, Exception ex = null)
        {
            StatusChanged?.Invoke(this, new BackgroundTaskEventArgs(status, ex));
        }
    }
}

/*
 * Runs async work in the background and raises StatusChanged; the enum names the task states.
 */
using System;
using System.Threading.Tasks;

namespace SyroRex.Utils
{
    public interface IBackgroundTaskRunner
    {
        event EventHandler<BackgroundTaskEventArgs> StatusChanged;

        void RunInBackground(Func<Task> backgroundTask);
    }

    public enum BackgroundTaskStatus
    {
        None,
        Running,
        Completed,
        Failed
    }
}

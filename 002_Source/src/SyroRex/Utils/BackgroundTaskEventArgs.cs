/*
 * Event data that pairs a background task's status with the exception that made it fail; the
 * defaults are None and null, and neither value changes after construction.
 */
using System;

namespace SyroRex.Utils
{
    public class BackgroundTaskEventArgs
    {
        public BackgroundTaskEventArgs(BackgroundTaskStatus status = BackgroundTaskStatus.None, Exception error = null)
        {
            TaskStatus = status;
            Error = error;
        }

        public BackgroundTaskStatus TaskStatus { get; private set; }

        public Exception Error { get; private set; }
    }
}

// Stand-in for Arendi.DotNETLibrary's logging (LogManager, ILog): only the members that the project calls.
// Messages go to System.Diagnostics.Trace, so a program sees them by adding a trace listener.
using System;
using System.Diagnostics;
using System.Linq;

namespace Arendi.DotNETLibrary.Log
{
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        void Debug(string message);
        void DebugFormat(string format, params object[] args);
        void Info(string message, Exception exception = null);
        void InfoFormat(string format, params object[] args);
        void Warn(string message, Exception exception = null);
        void WarnFormat(string format, params object[] args);
        void Error(string message, Exception exception = null);
        void Fatal(string message, Exception exception = null);
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new Logger(type.FullName);
        }

        public static ILog GetLogger(string name)
        {
            return new Logger(name);
        }

        private class Logger : ILog
        {
            private readonly string _name;

            public Logger(string name)
            {
                _name = name;
            }

            public bool IsDebugEnabled => Trace.Listeners.Cast<TraceListener>().Any(l => !(l is DefaultTraceListener));

            public void Debug(string message) => Write("DEBUG", message, null);
            public void DebugFormat(string format, params object[] args) => Write("DEBUG", string.Format(format, args), null);
            public void Info(string message, Exception exception = null) => Write("INFO", message, exception);
            public void InfoFormat(string format, params object[] args) => Write("INFO", string.Format(format, args), null);
            public void Warn(string message, Exception exception = null) => Write("WARN", message, exception);
            public void WarnFormat(string format, params object[] args) => Write("WARN", string.Format(format, args), null);
            public void Error(string message, Exception exception = null) => Write("ERROR", message, exception);
            public void Fatal(string message, Exception exception = null) => Write("FATAL", message, exception);

            private void Write(string level, string message, Exception exception)
            {
                Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {level} {_name}: {message}{(exception != null ? " " + exception.Message : string.Empty)}");
            }
        }
    }
}

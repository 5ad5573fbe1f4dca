// Stand-in for Mono.Android's Android.OS.Looper: the single UI thread. The host (the phone) calls
// Looper.PrepareMainLooper() on its thread and drives the queue with RunPending/RunFor/RunUntilIdle; posted work,
// RunOnUiThread and async continuations of UI code run there in order.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        long _lastWork = Stopwatch.GetTimestamp();

        Looper(Thread thread)
        {
            Thread = thread;
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        /// <summary>Reports an exception thrown by posted work (the default writes it to standard error).</summary>
        public static Action<Exception> UnhandledException { get; set; } = e => Console.Error.WriteLine("app error: " + e);

        /// <summary>Tells whether the host wants to keep running past a quiet queue (for example while a progress overlay shows).</summary>
        public static Func<bool> Busy { get; set; } = () => false;

        public static void PrepareMainLooper()
        {
            MainLooper = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new LooperContext(MainLooper));
        }

        internal static Looper Main => MainLooper ?? throw new InvalidOperationException("Looper.PrepareMainLooper() was not called");

        public bool IsCurrentThread => Thread == Thread.CurrentThread;

        public void Post(Action action) => _queue.Add(action);

        /// <summary>Runs the action now when on the UI thread, else posts it.</summary>
        public void Run(Action action)
        {
            if (IsCurrentThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        /// <summary>Runs queued work; waits up to <paramref name="timeout"/> for the first item. Returns whether anything ran.</summary>
        public bool RunPending(TimeSpan timeout = default)
        {
            var ran = false;
            while (_queue.TryTake(out var action, ran ? TimeSpan.Zero : timeout))
            {
                ran = true;
                _lastWork = Stopwatch.GetTimestamp();
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnhandledException?.Invoke(e);
                }
            }
            return ran;
        }

        public void RunFor(TimeSpan duration)
        {
            var end = Stopwatch.GetTimestamp() + (long)(duration.TotalSeconds * Stopwatch.Frequency);
            long left;
            while ((left = end - Stopwatch.GetTimestamp()) > 0)
            {
                RunPending(TimeSpan.FromSeconds((double)left / Stopwatch.Frequency));
            }
            RunPending();
        }

        /// <summary>Runs work until none came for <paramref name="quiet"/> (and <see cref="Busy"/> is false), at most <paramref name="max"/>.</summary>
        public void RunUntilIdle(TimeSpan quiet, TimeSpan max)
        {
            _lastWork = Stopwatch.GetTimestamp();
            var end = _lastWork + (long)(max.TotalSeconds * Stopwatch.Frequency);
            while (Stopwatch.GetTimestamp() < end)
            {
                RunPending(TimeSpan.FromMilliseconds(50));
                var idle = (double)(Stopwatch.GetTimestamp() - _lastWork) / Stopwatch.Frequency;
                if (idle >= quiet.TotalSeconds && !Busy())
                {
                    return;
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper _looper;

            public LooperContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                _looper.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

// Stands in for the Android device/OS (Mono.Android): the main (UI) thread's message loop. It is not the real thing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Util;

namespace Android.OS
{
    /// <summary>
    /// A thread's message loop. Only the main (UI) thread has one here: a dedicated thread, started on first use, that
    /// runs the posted actions one at a time, in order, each when it is due. Awaits on it come back to it.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Lazy<Looper> main = new Lazy<Looper>(() => new Looper());
        readonly SortedDictionary<(long Due, long Order), Action> queue = new SortedDictionary<(long, long), Action>();
        readonly Thread thread;
        long order;

        Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public static Looper MainLooper => main.Value;

        /// <summary>
        /// The looper of the calling thread: the main looper on the UI thread, null on any other.
        /// </summary>
        public static Looper MyLooper() => main.IsValueCreated && Thread.CurrentThread == main.Value.thread ? main.Value : null;

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (queue) {
                queue.Add((Environment.TickCount64 + Math.Max(0, delayMillis), order++), action);
                Monitor.PulseAll(queue);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            while (true) {
                Action action;
                lock (queue) {
                    while (true) {
                        if (queue.Count == 0) {
                            Monitor.Wait(queue);
                            continue;
                        }
                        var first = queue.First();
                        long wait = first.Key.Due - Environment.TickCount64;
                        if (wait <= 0) {
                            queue.Remove(first.Key);
                            action = first.Value;
                            break;
                        }
                        Monitor.Wait(queue, (int)Math.Min(wait, int.MaxValue));
                    }
                }
                try {
                    action();
                } catch (Exception e) {
                    // An exception that escapes a callback on the main thread stops the app, as on a device.
                    Log.Error("AndroidRuntime", "FATAL EXCEPTION: main\n" + e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends the continuations of awaits made on the UI thread back to it.
        /// </summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Looper looper;

            public MainThreadContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == looper.thread) {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim()) {
                    looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0);
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

// Stands in for the Android device/OS (Mono.Android): a service that handles its intents one by one off the UI
// thread. It is not the real thing.
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Hands each intent it is started with to OnHandleIntent, one at a time, on its own worker thread, and stops
    /// itself when none are left.
    /// </summary>
    public abstract class IntentService : Service
    {
        readonly string name;
        readonly Queue<Intent> pending = new Queue<Intent>();
        bool working;

        protected IntentService(string name)
        {
            this.name = name;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (pending) {
                pending.Enqueue(intent);
                if (working)
                    return StartCommandResult.NotSticky;
                working = true;
            }
            new Thread(Work) { IsBackground = true, Name = "IntentService[" + name + "]" }.Start();
            return StartCommandResult.NotSticky;
        }

        void Work()
        {
            while (true) {
                Intent intent;
                lock (pending) {
                    if (pending.Count == 0) {
                        working = false;
                        break;
                    }
                    intent = pending.Dequeue();
                }
                OnHandleIntent(intent);
            }
            StopSelf();
        }

        protected abstract void OnHandleIntent(Intent intent);

        public override IBinder OnBind(Intent intent) => null;
    }
}

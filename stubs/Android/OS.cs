// Stands in for Android.OS: one UI thread (the main looper's queue, drained by the host), Bundle, Build.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29 }
    public enum BatteryPlugged { Ac = 1, Usb = 2, Wireless = 4 }
    public enum BatteryStatus { Unknown = 1, Charging = 2, Discharging = 3, NotCharging = 4, Full = 5 }

    public static class Build
    {
        /// <summary>
        /// Fixed at P (28) in this stub, unlike Android, where SdkInt reports the device's API
        /// level.
        /// </summary>
        public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.P; }
    }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public void PutString(string key, string value) => Values[key] = value;
        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
    }

    // The UI message queue: work posted from any thread runs on the thread that drains it.
    public sealed class Looper : Java.Lang.Object
    {
        readonly object gate = new object();
        readonly List<(long due, long seq, Action action, object token)> queue = new List<(long, long, Action, object)>();
        long seq;
        internal Thread Thread;
        Looper() { }
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => Thread.CurrentThread == MainLooper.Thread ? MainLooper : null;
        internal static long Now => Environment.TickCount64;
        internal bool IsCurrent => Thread.CurrentThread == Thread;

        internal void Enqueue(Action action, long delayMs, object token = null)
        {
            lock (gate) { queue.Add((Now + Math.Max(0, delayMs), seq++, action, token)); Monitor.PulseAll(gate); }
        }
        internal void Clear() { lock (gate) queue.Clear(); }
        internal void RemoveToken(object token) { lock (gate) queue.RemoveAll(e => e.token == token); }

        // Makes the calling thread the UI thread and installs the context that brings awaits back to it.
        internal void Prepare()
        {
            Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
        }

        // Runs one due message; waits up to waitMs for one to become due. Returns false if none ran.
        internal bool RunOne(int waitMs)
        {
            Action next = null;
            lock (gate)
            {
                long end = Now + waitMs;
                while (true)
                {
                    int best = -1;
                    for (int i = 0; i < queue.Count; i++)
                        if (best < 0 || queue[i].due < queue[best].due || (queue[i].due == queue[best].due && queue[i].seq < queue[best].seq)) best = i;
                    long now = Now;
                    if (best >= 0 && queue[best].due <= now) { next = queue[best].action; queue.RemoveAt(best); break; }
                    long wake = end;
                    if (best >= 0 && queue[best].due < wake) wake = queue[best].due;
                    if (now >= end) return false;
                    Monitor.Wait(gate, (int)Math.Max(1, wake - now));
                }
            }
            next();
            return true;
        }

        internal int Pending { get { lock (gate) return queue.Count; } }
    }

    sealed class UiSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Enqueue(() => d(state), 0);
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Looper.MainLooper.IsCurrent) { d(state); return; }
            using (var done = new ManualResetEventSlim()) { Looper.MainLooper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0); done.Wait(); }
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }
        public Looper Looper => looper;
        public bool Post(Action action) { looper.Enqueue(action, 0, this); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Enqueue(action, delayMillis, this); return true; }
        /// <summary>
        /// The token is ignored here and everything this handler posted is removed, while Android
        /// removes everything only for a null token and otherwise just the callbacks and messages
        /// whose token is that object.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.RemoveToken(this);
    }

    public static class StrictMode
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }
        /// <summary>
        /// Only stores the policy, and nothing here enforces it, unlike Android, which applies it
        /// to the process.
        /// </summary>
        public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;
        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object { public VmPolicy Build() => new VmPolicy(); }
        }
    }
}

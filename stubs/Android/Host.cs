// Stands in for the Android system around the app: the activity stack, windows on screen, broadcasts; the host's and tests' door.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class AndroidHost
    {
        public static string DataDir => Path.GetFullPath(Environment.GetEnvironmentVariable("MIVALIN_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), ".android-data"));
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<(object owner, View root)> windows = new List<(object, View)>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        public static readonly List<Intent> ExternalIntents = new List<Intent>();
        public static Action<string> Output = s => Console.Error.WriteLine(s);
        internal static void Log(string level, string tag, string msg) => Output?.Invoke($"{level}/{tag}: {msg}");

        public static Application Application { get; private set; }
        public static Activity TopActivity { get { lock (stack) return stack.Count > 0 ? stack[^1] : null; } }
        public static IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToArray(); } }

        // Starts the [Application] class of the app assembly, then the launcher activity (MainLauncher, or the given one), and runs until idle.
        public static void Start(Assembly app, Type launcher = null)
        {
            // A new start is a new process: no activities, windows, receivers or queued work; preferences are read again from disk.
            Looper.MainLooper.Prepare();
            Looper.MainLooper.Clear();
            NetWatch.Init();
            lock (stack) stack.Clear();
            windows.Clear(); toasts.Clear(); receivers.Clear(); ExternalIntents.Clear();
            ScanditBarcodePicker.Android.BarcodePicker.Active = null;
            SharedPreferences.Forget();
            Directory.CreateDirectory(DataDir);
            var appType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && !t.IsAbstract) ?? typeof(Application);
            Application = (Application)Activator.CreateInstance(appType);
            Application.Context = Application;
            Application.OnCreate();
            launcher ??= app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true) ?? ManifestLauncher(app)
                ?? throw new InvalidOperationException("No activity with MainLauncher = true or a LAUNCHER intent filter in AndroidManifest.xml; pass the launcher type.");
            StartActivity(Application, new Intent(Application, launcher).AddFlags(ActivityFlags.NewTask), -1);
            RunUntilIdle();
        }

        // The activity whose intent filter has category LAUNCHER in the embedded AndroidManifest.xml (android:name = class full name or [Activity(Name)]).
        static Type ManifestLauncher(Assembly app)
        {
            using var s = app.GetManifestResourceStream("AndroidManifest.xml");
            if (s == null) return null;
            var ns = System.Xml.Linq.XNamespace.Get("http://schemas.android.com/apk/res/android");
            var act = System.Xml.Linq.XDocument.Load(s).Descendants("activity").FirstOrDefault(a => a.Descendants("category").Any(c => (string)c.Attribute(ns + "name") == "android.intent.category.LAUNCHER"));
            var name = (string)act?.Attribute(ns + "name");
            if (name == null) return null;
            return app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase) || t.GetCustomAttribute<ActivityAttribute>()?.Name == name || name.EndsWith("." + t.Name)));
        }

        // Runs UI messages until none arrives for quietMs and no HTTP request of the app is in flight (delayed messages due
        // later stay queued). False if maxMs passed first.
        public static bool RunUntilIdle(int quietMs = 300, int maxMs = 30000)
        {
            var end = Looper.Now + maxMs;
            while (Looper.Now < end)
                if (!Looper.MainLooper.RunOne(quietMs) && NetWatch.InFlight == 0 && !LayOut()) return true;
            return false;
        }
        // The layout pass before a screen is drawn: each list on screen whose rows no longer match its adapter is laid out again.
        static bool LayOut() => Roots().SelectMany(Visible).OfType<Android.Support.V7.Widget.RecyclerView>().ToList().Count(r => r.LayOut()) > 0;

        // Counts HTTP requests in flight through the runtime's HTTP diagnostics events.
        sealed class NetWatch : IObserver<System.Diagnostics.DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            internal static int InFlight;
            static NetWatch() => System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new NetWatch());
            internal static void Init() { }
            public void OnNext(System.Diagnostics.DiagnosticListener l) { if (l.Name == "HttpHandlerDiagnosticListener") l.Subscribe(this); }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start") System.Threading.Interlocked.Increment(ref InFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") System.Threading.Interlocked.Decrement(ref InFlight);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
        // Runs UI messages for the given time (waits as the user would).
        public static void Wait(int ms) { var end = Looper.Now + ms; while (Looper.Now < end) Looper.MainLooper.RunOne((int)Math.Max(1, end - Looper.Now)); }
        // Runs UI messages until the condition holds; false on timeout.
        public static bool RunUntil(Func<bool> condition, int maxMs = 30000)
        {
            var end = Looper.Now + maxMs;
            while (!condition()) { if (Looper.Now >= end) return false; Looper.MainLooper.RunOne(50); }
            return true;
        }

        internal static bool IsOnScreen(Activity a) { lock (stack) return stack.Contains(a); }

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent.ComponentType == null) { ExternalIntents.Add(intent); Log("I", "ActivityManager", "external intent " + (intent.Action ?? "")); return; }
            var caller = from as Activity;
            Looper.MainLooper.Enqueue(() =>
            {
                var a = (Activity)Activator.CreateInstance(intent.ComponentType);
                a.Intent = intent; a.RequestCode = requestCode; a.Caller = caller;
                a.BaseContext = Application;
                var prev = TopActivity;
                prev?.MoveTo(2);
                Android.Views.InputMethods.InputMethodManager.Instance.KeyboardShown = false;
                if ((intent.Flags & ActivityFlags.ClearTask) != 0) foreach (var old in Activities) Remove(old);
                lock (stack) stack.Add(a);
                a.MoveTo(3);
                if (a.State == 3) { a.Shown = true; a.Window.DecorView.DispatchAttached(true); }
                if (prev != null && IsOnScreen(prev)) prev.MoveTo(1);
            }, 0);
        }

        internal static void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            Looper.MainLooper.Enqueue(() =>
            {
                bool top = TopActivity == a;
                Remove(a);
                if (top && TopActivity is Activity below)
                {
                    if (a.RequestCode >= 0 && a.Caller == below) below.DeliverResult(a.RequestCode, a.ResultCode, a.ResultData);
                    below.MoveTo(3);
                }
            }, 0);
        }

        static void Remove(Activity a)
        {
            lock (stack) if (!stack.Remove(a)) return;
            a.IsFinishing = true;
            a.MoveTo(1);
            // Windows the activity still shows go with it (Android reports them as leaked).
            foreach (var w in windows.Where(w => (w.owner as Dialog)?.Context == a || w.root.Context == a).ToArray()) RemoveWindow(w.owner);
            a.Window.DecorView.DispatchAttached(false);
            a.MoveTo(0);
            a.IsDestroyed = true;
        }

        internal static void FinishAll() { foreach (var a in Activities) Finish(a); }

        internal static void AddWindow(object owner, View root) { windows.Add((owner, root)); root.DispatchAttached(true); }
        internal static void RemoveWindow(object owner)
        {
            var i = windows.FindIndex(w => w.owner == owner);
            if (i < 0) return;
            var root = windows[i].root; windows.RemoveAt(i); root.DispatchAttached(false);
        }
        internal static void ShowToast(string text) { toasts.Add(text); Log("I", "Toast", text); }
        public static IReadOnlyList<string> Toasts => toasts;
        public static IReadOnlyList<object> Windows => windows.Select(w => w.owner).ToArray();
        // The windows on screen, bottom first: those of the top activity and those of no activity (an activity's dialogs and
        // popups are hidden while another activity is over it).
        static List<(object owner, View root)> Shown()
        {
            var top = TopActivity;
            return windows.Where(w => ((w.owner as Dialog)?.Context ?? w.root.Context) is Activity a ? a == top : true).ToList();
        }

        internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            var sticky = filter.Action == Intent.ActionBatteryChanged ? Battery : null;
            if (receiver != null)
            {
                receivers.Add((receiver, filter, context));
                if (sticky != null) Looper.MainLooper.Enqueue(() => receiver.OnReceive(context, sticky), 0);
            }
            return sticky;
        }
        internal static void UnregisterReceiver(BroadcastReceiver receiver) => receivers.RemoveAll(r => r.receiver == receiver);
        public static void SendBroadcast(Intent intent)
        {
            if (intent.Action == Intent.ActionBatteryChanged) Battery = intent;
            foreach (var r in receivers.Where(r => r.filter.Action == intent.Action).ToArray()) Looper.MainLooper.Enqueue(() => r.receiver.OnReceive(r.context, intent), 0);
        }
        // The machine the host runs on counts as a charging device on mains power.
        public static Intent Battery { get; private set; } = new Intent(Intent.ActionBatteryChanged)
            .PutExtra("plugged", (int)BatteryPlugged.Ac).PutExtra("status", (int)BatteryStatus.Charging).PutExtra("level", 100).PutExtra("scale", 100);

        // Runs a job service once, as the scheduler would; true if it said the work goes on.
        public static bool RunJob(Type jobServiceType, int jobId = 1)
        {
            var s = (Android.App.Job.JobService)Activator.CreateInstance(jobServiceType);
            s.BaseContext = Application;
            bool r = false;
            Looper.MainLooper.Enqueue(() => r = s.OnStartJob(new Android.App.Job.JobParameters(jobId)), 0);
            RunUntilIdle();
            return r;
        }
        internal static void JobFinished(Android.App.Job.JobService s, Android.App.Job.JobParameters p, bool reschedule) => Log("I", "JobScheduler", $"job {p.JobId} finished{(reschedule ? ", reschedule" : "")}");

        // The roots on screen, topmost first: dialogs and popups over the top activity.
        static IEnumerable<View> Roots()
        {
            var shown = Shown();
            for (int i = shown.Count - 1; i >= 0; i--) yield return shown[i].root;
            if (TopActivity != null) yield return TopActivity.Window.DecorView;
        }

        // The screen as text: a header per window, then one line per visible view (not gone, invisible or fully transparent; a layout
        // only with an id, text, state or a tap handler) (indented by depth): id, kind, text, state.
        public static string Dump()
        {
            LayOut();
            var sb = new StringBuilder();
            var top = TopActivity;
            sb.Append("== ").Append(top?.GetType().Name ?? "(no activity)").Append('\n');
            if (top != null) DumpView(sb, top.Window.DecorView, 0);
            foreach (var w in Shown()) { sb.Append("== ").Append(w.owner.GetType().Name).Append('\n'); DumpView(sb, w.root, 0); }
            foreach (var t in toasts) sb.Append("== Toast \"").Append(t).Append("\"\n");
            if (InputMethodManagerShown) sb.Append("== keyboard\n");
            return sb.ToString();
        }
        static bool InputMethodManagerShown => Android.Views.InputMethods.InputMethodManager.Instance.KeyboardShown;
        static void DumpView(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible || v.Alpha == 0) return;
            var id = v.Id != 0 ? ResourceTable.Name("id", v.Id) ?? v.Id.ToString() : null;
            var text = v.HostText; var state = v.HostState;
            if (id != null || !string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(state) || !(v is ViewGroup) || v.HandlesTap)
            {
                sb.Append(' ', depth * 2).Append(id ?? "-").Append(' ').Append(v.HostKind);
                if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                if (!string.IsNullOrEmpty(state)) sb.Append(" [").Append(state).Append(']');
                sb.Append('\n');
                depth++;
            }
            if (v is ViewGroup g) foreach (var c in g.Children.ToArray()) DumpView(sb, c, depth);
            if (v is Android.Support.V7.Widget.RecyclerView r && r.SwipedRow != null)
                for (int i = 0; i < r.Underlay.Count; i++) sb.Append(' ', depth * 2).Append("underlay#").Append(i + 1).Append(" [").Append(r.Underlay[i].color.ToString()).Append(']')
                    .Append(r.Underlay[i].text == null ? "" : " \"" + r.Underlay[i].text + "\"").Append('\n');
        }

        // Finds a visible view by id name (as in @+id/name) or by its text (exact, then ignoring case), else a view with no id by its kind
        // (a button the code builds, shown as "- Kind"), topmost window first.
        // "name#n" takes the n-th such view (1-based), e.g. the third row's button in a list.
        public static View Find(string idOrText)
        {
            int n = 1, hash = idOrText.LastIndexOf('#');
            if (hash > 0 && int.TryParse(idOrText.Substring(hash + 1), out var k) && k > 0) { n = k; idOrText = idOrText.Substring(0, hash); }
            int id = ResourceTable.Id("id", idOrText);
            foreach (var root in Roots())
            {
                var shown = Visible(root).ToList();
                var hit = (id != 0 ? shown.Where(v => v.Id == id).ElementAtOrDefault(n - 1) : null)
                    ?? shown.Where(v => v.HostText == idOrText).ElementAtOrDefault(n - 1)
                    ?? shown.Where(v => string.Equals(v.HostText, idOrText, StringComparison.OrdinalIgnoreCase)).ElementAtOrDefault(n - 1)
                    ?? shown.Where(v => v.Id == 0 && v.HostKind == idOrText).ElementAtOrDefault(n - 1);
                if (hit != null) return hit;
            }
            return null;
        }
        static IEnumerable<View> Visible(View v)
        {
            if (v.Visibility != ViewStates.Visible || v.Alpha == 0) yield break;
            yield return v;
            if (v is ViewGroup g) foreach (var c in g.Children.ToArray()) foreach (var d in Visible(c)) yield return d;
        }
        static View Require(string idOrText) => Find(idOrText) ?? throw new InvalidOperationException($"No view \"{idOrText}\" on screen.\n{Dump()}");

        // The work that came due on the UI thread while the host waited for the action runs first, as a device's UI thread
        // runs it before the touch (a scale read's reply posted after the last action must not be left in flight).
        static void BeginAction() { toasts.Clear(); while (Looper.MainLooper.RunOne(0)) { } }

        // Taps a view: its touch listener, or a click on it or the nearest ancestor that takes clicks (a list row: the list's item click).
        // times > 1: quick taps in a row (work already queued runs between them, nothing is waited for).
        public static void Tap(string idOrText, int times = 1)
        {
            BeginAction();
            for (int i = 0; i < times; i++)
            {
                if (!TapUnderlay(idOrText)) TapView(Require(idOrText));
                while (Looper.MainLooper.RunOne(0)) { }
            }
            RunUntilIdle();
        }
        public static void TapView(View target)
        {
            for (View v = target; v != null; v = v.Parent as View)
            {
                if (v.HandlesTap) { v.DispatchTap(); return; }
                if (v.Parent is AdapterView list && !list.HandlesTap) { list.PerformItemClick(v, list.IndexOfChild(v), list.IndexOfChild(v)); return; }
            }
        }

        // Swipes a list row (the row holding the view found by id or text) open, as a finger would; the item touch helper's
        // callback runs and what it draws under the row shows in the dump as underlay#1, underlay#2 ... which Tap can hit.
        public static void Swipe(string idOrText, bool left = true)
        {
            BeginAction();
            View row = Require(idOrText);
            while (row != null && !(row.Parent is Android.Support.V7.Widget.RecyclerView r && r.TouchHelper != null)) row = row.Parent as View;
            if (row == null) throw new InvalidOperationException($"\"{idOrText}\" is in no swipeable list.");
            ((Android.Support.V7.Widget.RecyclerView)row.Parent).Swipe(row, left);
            RunUntilIdle();
        }
        static bool TapUnderlay(string spec)
        {
            if (!spec.StartsWith("underlay#") || !int.TryParse(spec.Substring(9), out var n)) return false;
            var list = Roots().SelectMany(Visible).OfType<Android.Support.V7.Widget.RecyclerView>().FirstOrDefault(r => r.SwipedRow != null && r.Underlay.Count >= n)
                ?? throw new InvalidOperationException($"No {spec} on screen.");
            var rect = list.Underlay[n - 1].rect;
            float x = (rect.Left + rect.Right) / 2, y = (rect.Top + rect.Bottom) / 2;
            list.DispatchTouch(new MotionEvent(MotionEventActions.Down, x, y));
            list.DispatchTouch(new MotionEvent(MotionEventActions.Up, x, y));
            return true;
        }

        // Types text into a view (replacing what it holds), as the keyboard would; on a rating bar, the number of stars.
        public static void Type(string idOrText, string text)
        {
            BeginAction();
            var found = Require(idOrText);
            if (found is RatingBar bar && !bar.IsIndicator) bar.RateByUser(float.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
            else
            {
                var v = found as TextView ?? throw new InvalidOperationException($"\"{idOrText}\" takes no text.");
                v.RequestFocus();
                v.Text = text;
            }
            RunUntilIdle();
        }

        // Pulls the list holding the view (or the view itself) down to refresh it.
        public static void Pull(string idOrText)
        {
            BeginAction();
            View v = Require(idOrText);
            while (v != null && !(v is Android.Support.V4.Widget.SwipeRefreshLayout)) v = v.Parent as View;
            var layout = v as Android.Support.V4.Widget.SwipeRefreshLayout ?? throw new InvalidOperationException($"\"{idOrText}\" is in nothing that refreshes.");
            layout.Refreshing = true;
            layout.Listener?.OnRefresh();
            RunUntilIdle();
        }

        // The keyboard's action key (Done by default) on a text field.
        public static void Editor(string idOrText, Android.Views.InputMethods.ImeAction action = Android.Views.InputMethods.ImeAction.Done)
        {
            BeginAction();
            var v = Require(idOrText) as TextView ?? throw new InvalidOperationException($"\"{idOrText}\" takes no text.");
            v.RaiseEditorAction(action);
            RunUntilIdle();
        }

        // Back key: the top dialog/popup if any (when cancelable), else the activity's OnBackPressed.
        public static void Back()
        {
            BeginAction();
            var shown = Shown();
            if (shown.Count > 0)
            {
                var w = shown[^1].owner;
                if (w is Dialog d) { if (d.Cancelable) d.Cancel(); }
                else if (w is PopupWindow p) p.Dismiss();
                else RemoveWindow(w);
            }
            else Looper.MainLooper.Enqueue(() => TopActivity?.OnBackPressed(), 0);
            RunUntilIdle();
        }

        // The camera sees a barcode: the active picker's listener gets it (on the scanner's thread, as the SDK does).
        public static bool Scan(string data, string symbology = null)
        {
            BeginAction();
            var picker = ScanditBarcodePicker.Android.BarcodePicker.Active;
            if (picker == null) { Log("W", "Scanner", "no scanning picker for " + data); return false; }
            var task = Task.Run(() => picker.Deliver(data, symbology));
            RunUntil(() => task.IsCompleted);
            if (task.Exception != null) throw task.Exception.InnerException;
            if (!task.Result) Log("W", "Scanner", "the picker did not read " + data + (symbology == null ? "" : " as " + symbology));
            RunUntilIdle();
            return task.Result;
        }
    }
}

// Stands in for Android.App: Application, Activity (lifecycle driven by AndroidHost), dialogs, fragments, jobs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label, Icon, Theme, Name;
        public bool MainLauncher, NoHistory;
        public Android.Content.PM.ScreenOrientation ScreenOrientation;
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { public string Name, Label; }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { public string Name, Permission; public bool Exported; }

    public class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Context Context { get; internal set; }
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        public Activity() { }
        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        Window window;
        public Window Window => window ??= new Window(this);
        public Intent Intent { get; set; }
        public IWindowManager WindowManager => WindowManagerImpl.Instance;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public View CurrentFocus => Window.DecorView.FindFocus();
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        internal int RequestCode = -1;
        internal Activity Caller;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Shown;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        // Lifecycle state: 0 none or destroyed, 1 created (stopped), 2 started (paused), 3 resumed; MoveTo runs the callbacks in between.
        internal int State;
        bool everStarted;
        internal void MoveTo(int target)
        {
            while (State < target && !(IsFinishing && State > 0))
                switch (++State)
                {
                    case 1: OnCreate(null); break;
                    case 2: if (everStarted) OnRestart(); everStarted = true; OnStart(); break;
                    case 3: OnResume(); break;
                }
            while (State > target)
                switch (State--)
                {
                    case 3: OnPause(); break;
                    case 2: OnStop(); break;
                    case 1: OnDestroy(); break;
                }
        }
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void Finish() => AndroidHost.Finish(this);
        public void FinishAffinity() => AndroidHost.FinishAll();
        public void SetResult(Result resultCode) => ResultCode = resultCode;
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.StartActivity(this, intent, requestCode);
        public void RunOnUiThread(Action action) { if (Looper.MainLooper.IsCurrent) action(); else Looper.MainLooper.Enqueue(action, 0); }
        public virtual void SetContentView(int layoutResID) { var decor = (ViewGroup)Window.DecorView; decor.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, decor, true); }
        public virtual void SetContentView(View view) { Window.SetContent(view); if (Shown) Window.DecorView.DispatchAttached(true); }
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        FragmentManager fragments;
        public FragmentManager FragmentManager => fragments ??= new FragmentManager(this);
    }

    // Fragment transactions run when committed: the fragment's view goes into the container with that id.
    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly Dictionary<int, Fragment> shown = new Dictionary<int, Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        internal void Put(int containerId, Fragment f)
        {
            if (shown.TryGetValue(containerId, out var old)) old.Detach();
            // When no view has that id, the fragment is still attached here with a null container
            // and its view goes nowhere; Android throws IllegalArgumentException for a missing
            // container view.
            var container = activity.FindViewById<ViewGroup>(containerId);
            // Clears every child of the container, including views no fragment added; Android's
            // replace removes only the fragments added to that container.
            container?.RemoveAllViews();
            shown[containerId] = f;
            f.AttachTo(activity, container);
        }
        internal void Remove(Fragment f) { foreach (var kv in new Dictionary<int, Fragment>(shown)) if (kv.Value == f) { shown.Remove(kv.Key); f.Detach(); } }
    }
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { steps.Add(() => manager.Put(containerViewId, fragment)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { steps.Add(() => manager.Remove(fragment)); return this; }
        /// <summary>
        /// Runs the steps at once and returns 0; Android schedules the commit on the main thread
        /// and returns a back stack id only when the transaction was added to the back stack.
        /// </summary>
        public int Commit() { foreach (var s in steps) s(); return 0; }
    }

    public class ActivityManager : Java.Lang.Object
    {
        public class RunningTaskInfo : Java.Lang.Object { public ComponentName TopActivity { get; internal set; } }
        public class RecentTaskInfo : Java.Lang.Object { public ComponentName TopActivity { get; internal set; } }
        public class AppTask : Java.Lang.Object { public RecentTaskInfo TaskInfo { get; internal set; } }
        static ComponentName Top() { var a = AndroidHost.TopActivity; return a == null ? null : new ComponentName(a.PackageName, a.GetType().FullName); }
        public IList<AppTask> AppTasks => new List<AppTask> { new AppTask { TaskInfo = new RecentTaskInfo { TopActivity = Top() } } };
        /// <summary>
        /// maxNum is ignored and the list always holds exactly one entry, whose TopActivity is null
        /// when no activity is on top; Android returns up to maxNum tasks.
        /// </summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum) => new List<RunningTaskInfo> { new RunningTaskInfo { TopActivity = Top() } };
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; Window = new Window(context); }
        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        internal bool Cancelable = true, CanceledOnTouchOutside = true;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnShowListener showListener;
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) => showListener = listener;
        public void SetContentView(View view) => Window.SetContent(view);
        public void SetContentView(int layoutResID) => Window.SetContent(LayoutInflater.From(Context).Inflate(layoutResID, null));
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            AndroidHost.AddWindow(this, Window.DecorView);
            showListener?.OnShow(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AndroidHost.RemoveWindow(this);
            dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        public void SetView(View view) => SetContentView(view);
        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            View view;
            bool cancelable = true;
            public Builder(Context context) { this.context = context; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public AlertDialog Create() { var d = new AlertDialog(context); if (view != null) d.SetView(view); d.SetCancelable(cancelable); return d; }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Activity Activity { get; private set; }
        public Context Context => Activity;
        public View View { get; private set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnDetach() { }
        // Attaches the fragment to an activity and puts its view into the container (as a fragment transaction would).
        internal void AttachTo(Activity activity, ViewGroup container)
        {
            Activity = activity;
            OnCreate(null);
            View = OnCreateView(LayoutInflater.From(activity), container, null);
            if (View != null && container != null) container.AddView(View);
            // OnResume runs as soon as the fragment attaches, whatever state the activity is in;
            // on Android a fragment resumes only with its host activity.
            OnResume();
        }
        /// <summary>
        /// Only OnDetach runs on removal; Android first takes the fragment through its pause, stop
        /// and destroy callbacks.
        /// </summary>
        internal void Detach() { if (View?.Parent is ViewGroup p) p.RemoveView(View); OnDetach(); Activity = null; }
    }
}

namespace Android.App.Job
{
    public class JobParameters : Java.Lang.Object { internal JobParameters(int jobId) { JobId = jobId; } public int JobId { get; } }
    public abstract class JobService : Android.Content.ContextWrapper
    {
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);
        public void JobFinished(JobParameters @params, bool wantsReschedule) => AndroidHost.JobFinished(this, @params, wantsReschedule);
    }
}

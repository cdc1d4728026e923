// Stands in for MvvmCross's Android platform: application, setup, activities with view models, view lookup, navigation, top activity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>Live MvxActivities in the order they were last created or resumed; the last one is on top.</summary>
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public static readonly MvxAndroidCurrentTopActivity Instance = new MvxAndroidCurrentTopActivity();
        private readonly List<Activity> activities = new List<Activity>();

        public Activity Activity { get { lock (activities) return activities.LastOrDefault(); } }

        internal void Activated(Activity activity) { lock (activities) { activities.Remove(activity); activities.Add(activity); } }
        internal void Destroyed(Activity activity) { lock (activities) activities.Remove(activity); }
        internal void Clear() { lock (activities) activities.Clear(); }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup
    {
        /// <summary>A new process: clears and registers the top-activity tracker, the UI-thread dispatcher and the navigation hook, before the subclass registers.</summary>
        protected MvxAndroidSetup()
        {
            var ioc = MvxIoCProvider.Initialize();
            MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Clear();
            ioc.RegisterSingleton<MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity>(MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance);
            var handler = new Handler(Looper.MainLooper);
            MvxMainThread.IsOnMainThread = () => Looper.MyLooper() == Looper.MainLooper;
            MvxMainThread.Post = action => handler.Post(action);
            MvxViewDispatcher.Show = MvxAndroidNavigation.Show;
        }

        private static Func<MvxAndroidSetup> factory;

        /// <summary>The application registers its setup; it is created when first needed, after the application's OnCreate.</summary>
        internal static void Register(Func<MvxAndroidSetup> setupFactory) => factory = setupFactory;

        /// <summary>Creates and initializes the registered setup once: at the first activity, or at the app start.</summary>
        public static void EnsureInitialized()
        {
            var create = factory;
            factory = null;
            create?.Invoke().InitializeApp();
        }

        protected abstract IMvxApplication CreateApp();

        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

        public abstract IEnumerable<Assembly> GetViewModelAssemblies();

        /// <summary>Builds the view lookup, then creates the app and runs its Initialize.</summary>
        internal void InitializeApp()
        {
            MvxViewModelViewLookup.Build(GetViewAssemblies());
            var app = CreateApp();
            Mvx.IoCProvider.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();
        }
    }

    public class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();

        public override IEnumerable<Assembly> GetViewModelAssemblies() => new[] { typeof(TApplication).Assembly };
    }

    public abstract class MvxAndroidApplication<TSetup, TApplication> : Application
        where TSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication() { }
        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Registers the setup (created at the first activity: its constructor registers the services, then the app's Initialize runs), then the app start.
        /// The app start waits until the work queued at launch (Android starting the launcher activity) has run, and
        /// shows the start view model only if no screen came up, so the launcher is not shown twice.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            MvxAndroidSetup.Register(() => new TSetup());
            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => handler.Post(() =>
            {
                MvxAndroidSetup.EnsureInitialized();
                if (MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Activity == null && Mvx.IoCProvider.CanResolve<IMvxAppStart>())
                    Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();
            }));
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>View model type -> view (activity) type, from the MvxActivity&lt;TViewModel&gt; classes in the setup's view assemblies.</summary>
    public static class MvxViewModelViewLookup
    {
        private static Dictionary<Type, Type> views = new Dictionary<Type, Type>();

        public static void Build(IEnumerable<Assembly> viewAssemblies)
        {
            var map = new Dictionary<Type, Type>();
            foreach (var type in viewAssemblies.Distinct().SelectMany(a => a.GetTypes()))
            {
                var viewModelType = type.IsAbstract || type.ContainsGenericParameters ? null : GetViewModelType(type);
                if (viewModelType != null && !map.ContainsKey(viewModelType)) map[viewModelType] = type;
            }
            views = map;
        }

        /// <summary>The activity type showing this view model, or null.</summary>
        public static Type GetViewType(Type viewModelType) => views.TryGetValue(viewModelType, out var view) ? view : null;

        /// <summary>The TViewModel of an MvxActivity&lt;TViewModel&gt; subclass, or null.</summary>
        public static Type GetViewModelType(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MvxActivity<>)) return t.GetGenericArguments()[0];
            return null;
        }
    }

    /// <summary>
    /// Starts the activity for a view model. The parameter (a string dictionary or an object whose properties are read)
    /// goes to the view model's Init, or a ready view model is handed over as is; both travel through a request table
    /// whose key is an Intent extra.
    /// </summary>
    public static class MvxAndroidNavigation
    {
        public const string RequestExtra = "MvxViewModelRequest";
        private static readonly Dictionary<int, KeyValuePair<object, IMvxViewModel>> requests = new Dictionary<int, KeyValuePair<object, IMvxViewModel>>();
        private static int nextRequest;

        public static bool Show(Type viewModelType, object parameter = null, IMvxViewModel viewModel = null)
        {
            var viewType = MvxViewModelViewLookup.GetViewType(viewModelType)
                ?? throw new InvalidOperationException("No view for view model " + viewModelType.FullName);
            int id;
            lock (requests)
            {
                id = ++nextRequest;
                requests[id] = new KeyValuePair<object, IMvxViewModel>(parameter, viewModel);
            }
            MvxMainThread.Run(() =>
            {
                Context context = MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Activity;
                var intent = new Intent(context ?? Application.Context, viewType).PutExtra(RequestExtra, id);
                if (context == null) intent.AddFlags(ActivityFlags.NewTask);
                (context ?? Application.Context).StartActivity(intent);
            });
            return true;
        }

        public static bool Show(IMvxViewModel viewModel) => Show(viewModel.GetType(), null, viewModel);

        /// <summary>The view model handed over with the Intent, else one built for the type (IoC constructor, Init, Start).</summary>
        internal static IMvxViewModel LoadViewModel(Intent intent, Type viewModelType)
        {
            var request = new KeyValuePair<object, IMvxViewModel>();
            int id = intent?.GetIntExtra(RequestExtra, 0) ?? 0;
            lock (requests)
                if (requests.TryGetValue(id, out request)) requests.Remove(id);
            return request.Value ?? MvxViewModelLoader.Load(viewModelType, request.Key);
        }
    }

    public abstract class MvxActivity : Activity, IMvxBindingContextOwner
    {
        protected MvxActivity() { }
        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public IMvxViewModel ViewModel
        {
            get => (IMvxViewModel)BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public abstract Type ViewModelType { get; }

        public MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(TTarget target) where TTarget : class
            => new MvxFluentBindingDescription<TTarget>(this, target);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            MvvmCross.Platforms.Android.Core.MvxAndroidSetup.EnsureInitialized();
            MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Activated(this);
            if (ViewModel == null) ViewModel = MvxAndroidNavigation.LoadViewModel(Intent, ViewModelType);
            base.OnCreate(savedInstanceState);
            ViewModel.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Activated(this);
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            MvvmCross.Platforms.Android.MvxAndroidCurrentTopActivity.Instance.Destroyed(this);
            base.OnDestroy();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        protected MvxActivity() { }
        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }

        public override Type ViewModelType => typeof(TViewModel);
    }
}

// Stands in for MvvmCross: property-change notification, view models, application and app start, main-thread dispatch.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.IoC;

namespace MvvmCross.Base
{
    /// <summary>Runs actions on the UI thread; the Android setup plugs in the looper. Until then actions run inline.</summary>
    public static class MvxMainThread
    {
        public static Func<bool> IsOnMainThread = () => true;
        public static Action<Action> Post = action => action();

        public static void Run(Action action)
        {
            if (IsOnMainThread()) action();
            else Post(action);
        }
    }
}

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
            => MvxMainThread.Run(!maskExceptions ? action : () =>
            {
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("InvokeOnMainThread: " + e); }
            });

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        public void RaisePropertyChanged(string propertyName)
            => MvxMainThread.Run(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));

        public void RaiseAllPropertiesChanged() => RaisePropertyChanged(string.Empty);
    }

    /// <summary>
    /// MvvmCross's own IMvxViewModel also declares Prepare, Initialize, SaveState, ReloadState and
    /// an Init taking a bundle. This stub keeps only Start and the view lifecycle calls, so
    /// MvxViewModelLoader finds any Init methods by name through reflection.
    /// </summary>
    public interface IMvxViewModel
    {
        void Start();
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void Start() { }
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
    }

    /// <summary>
    /// Builds a view model: constructor dependencies from IoC, then its public Init methods with the
    /// navigation parameters matched by parameter name (a string dictionary or an object's properties), then Start.
    /// </summary>
    public static class MvxViewModelLoader
    {
        public static IMvxViewModel Load(Type viewModelType, object parameter)
        {
            var viewModel = (IMvxViewModel)MvxIoCProvider.Initialize().IoCConstruct(viewModelType);
            var values = ToDictionary(parameter);
            foreach (var init in viewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == "Init"))
                init.Invoke(viewModel, init.GetParameters().Select(p => ParameterValue(p, values)).ToArray());
            viewModel.Start();
            return viewModel;
        }

        private static IDictionary<string, string> ToDictionary(object parameter)
        {
            if (parameter == null) return new Dictionary<string, string>();
            if (parameter is IDictionary<string, string> dictionary) return dictionary;
            return parameter.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(parameter)?.ToString());
        }

        private static object ParameterValue(ParameterInfo parameter, IDictionary<string, string> values)
        {
            var type = parameter.ParameterType;
            if (!values.TryGetValue(parameter.Name, out var text) || text == null)
                return parameter.HasDefaultValue ? parameter.DefaultValue : (type.IsValueType ? Activator.CreateInstance(type) : null);
            var target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsEnum ? Enum.Parse(target, text) : Convert.ChangeType(text, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        bool IsStarted { get; }
        void ResetStart();
        void Start(object hint = null);
        Task StartAsync(object hint = null);
    }

    /// <summary>Shows the start view model through the platform's navigation hook.</summary>
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public bool IsStarted { get; private set; }
        public void ResetStart() => IsStarted = false;

        public void Start(object hint = null)
        {
            if (IsStarted) return;
            IsStarted = true;
            MvxViewDispatcher.Show?.Invoke(typeof(TViewModel), hint, null);
        }

        /// <summary>
        /// In this stub the returned task is already complete once Start has handed the view model
        /// type to the dispatcher. MvvmCross's StartAsync instead awaits the navigation to the
        /// first view model.
        /// </summary>
        public Task StartAsync(object hint = null)
        {
            Start(hint);
            return Task.CompletedTask;
        }
    }

    /// <summary>Set by the platform: shows the view for a view model type, with a parameter or a ready view model.</summary>
    public static class MvxViewDispatcher
    {
        public static Func<Type, object, IMvxViewModel, bool> Show;
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        protected IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => MvxIoCProvider.Initialize().RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
    }
}

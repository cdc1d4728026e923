// Stands in for MvvmCross: commands.
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
        bool CanExecute();
    }

    public class MvxCommand : IMvxCommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Nothing in this stub raises CanExecuteChanged, so bound controls never re-query
        /// CanExecute; MvvmCross's MvxCommand raises it through RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        public bool CanExecute() => canExecute == null || canExecute();
        public bool CanExecute(object parameter) => CanExecute();
        public void Execute() { if (CanExecute()) execute(); }
        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute() => CanExecute(null);
        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter == null ? default(T) : (T)parameter);
        public void Execute() => Execute(null);
        public void Execute(object parameter) { if (CanExecute(parameter)) execute(parameter == null ? default(T) : (T)parameter); }
    }
}

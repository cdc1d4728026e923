using System;
using MvvmCross.ViewModels;

namespace Shared
{
    /// <summary>
    /// Shows the view of a view model type through the MvvmCross view lookup. The parameter, a
    /// string dictionary or an object whose properties are read, reaches the view model's Init.
    /// </summary>
    public class SmartNavigator
    {
        public static SmartNavigator Instance { get; } = new SmartNavigator();

        private SmartNavigator() { }

        public void Navigate<TViewModel>(object param = null)
        {
            Navigate(typeof(TViewModel), param);
        }

        public void Navigate(Type viewModelType, object param = null)
        {
            MvxViewDispatcher.Show(viewModelType, param, null);
        }
    }
}

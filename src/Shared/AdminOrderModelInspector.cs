/*
 * Signals order changes by raising a property-changed event for orderUpdated; bindings react to
 * the event, because its value always reads true.
 */
using System.Linq.Expressions;
using MvvmCross.ViewModels;

namespace Shared
{
    public class AdminOrderModelInspector : MvxNotifyPropertyChanged, IAdminOrderModelInspector
    {
        public void NotifyOrderUpdated()
        {
            this.RaisePropertyChanged(() => this.orderUpdated);
        }

        public bool orderUpdated => true;
    }
}

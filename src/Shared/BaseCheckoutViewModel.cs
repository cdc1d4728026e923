/*
 * Base for checkout view models: holds the item-count label text and notifies bindings whenever
 * TotalItems is assigned.
 */
using System.Linq.Expressions;

namespace Shared
{
    public abstract class BaseCheckoutViewModel : MenuViewModel
    {
        protected string _totalItems;
        public string TotalItems
        {
            get { return _totalItems; }
            set
            {
                _totalItems = value;
                RaisePropertyChanged(() => TotalItems);
            }
        }
    }
}

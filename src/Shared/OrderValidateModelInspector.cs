/*
 * Exposes the active order and a count of validated carts to the verify screens. The order is not
 * stored here: it is read from and written to the transaction lifecycle manager.
 */
using System;
using MvvmCross.ViewModels;

namespace Shared
{
    public interface IOrderValidateModelInspector
    {
        public int CartsValidated { get; set; }

        public SmartOrder Order { get; set; }
    }

    public class OrderValidateModelInspector : MvxNotifyPropertyChanged, IOrderValidateModelInspector
    {
        int _cartsValidated;

        public SmartOrder Order
        {
            get => transactionLifecycleManager.GetSmartOrder();
            set
            {
                transactionLifecycleManager.SetSmartOrder(value);
                RaisePropertyChanged(() => Order);
            }
        }

        public int CartsValidated
        {
            get => _cartsValidated;
            set
            {
                // Values at or above the order's cart count are ignored without notification. With
                // 3 carts, 0 to 2 are accepted and 3 is dropped; negative values are not checked.
                if (value >= transactionLifecycleManager.GetSmartOrder().carts.Count)
                {
                    return;
                }

                _cartsValidated = value;
                RaisePropertyChanged(() => CartsValidated);
            }
        }

        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
    }
}

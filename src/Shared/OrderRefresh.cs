using System;

namespace Shared
{
    /// <summary>
    /// Reloads the current order and checks whether it was pushed meanwhile (locked for the
    /// checkout or pending payment). A pushed order takes a shopper on to payment, as the
    /// order-pushed message does; otherwise the caller's refresh runs.
    /// </summary>
    public class OrderRefresh
    {
        /// <summary>
        /// orderLookup gets the current order, the continuation to run once it is reloaded, and
        /// whether to show the loader.
        /// </summary>
        public void CheckOrderPushed(Action<SmartOrder, Action, bool> orderLookup, Action onOrderNotPushed, bool showLoader)
        {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            orderLookup(transactionLifecycleManager.GetSmartOrder(), () =>
            {
                if (IsPushed(transactionLifecycleManager.GetSmartOrder()) && !SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin())
                {
                    SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                    return;
                }
                onOrderNotPushed?.Invoke();
            }, showLoader);
        }

        public static bool IsPushed(SmartOrder order)
        {
            return order != null && (order.status == OrderStatus.Locked || order.status == OrderStatus.Pending);
        }
    }
}

/*
 * Chooses where the back action leads: the main screen when the current order counts as empty,
 * otherwise the go-to-checkout screen.
 */
namespace Shared
{
    public class BaseCheckoutNavigator : IBaseCheckoutNavigator
    {
        protected ITransactionLifecycleManager transactionLifecycleManager;

        public BaseCheckoutNavigator()
        {
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        }

        public void NavigateBack()
        {
            if (!orderHasItems())
            {
                SmartNavigator.Instance.Navigate<MainViewModel>();
            }
            else
            {
                SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
            }

        }

        private bool orderHasItems()
        {
            SmartOrder order = transactionLifecycleManager.GetSmartOrder();
            // All three must hold; for example, entries whose total price is 0 still count as
            // empty and send the user to the main screen.
            return order.items.Count > 0 && order.totalItems > 0 && order.totalPrice > 0;
        }
    }
}

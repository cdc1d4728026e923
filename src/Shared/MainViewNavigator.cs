/*
 * Picks the next screen when leaving the main view. Admins leave edit-order mode; a shopper with a
 * non-empty order goes to the known-items screen when own packages are enabled, otherwise to cart
 * verification or checkout; an empty order raises an alert and resumes the scanner so scanning can
 * continue.
 */
namespace Shared
{
    public class MainViewNavigator : IMainViewNavigator
    {
        public virtual void NavigateForward()
        {
            if (SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin())
            {
                SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
            }
            else if (orderHasItems())
            {
                // Close basketCalculation dialog if exists
                IBasketCalculation basketCalculation = SmartResolver.GetInstance<IBasketCalculation>();
                if (basketCalculation != null) basketCalculation.Cancel();

                // With own packages off, a scanned wave barcode selects cart verification and its
                // absence selects checkout.
                if (!SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration().userFlowConfiguration.useOwnPackages)
                {
                    bool hasWave = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetScannedWaveBarcode() != null;
                    if (hasWave)
                    {
                        SmartNavigator.Instance.Navigate<VerifyCartViewModel>();
                    }
                    else
                    {
                        SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
                    }

                }
                else
                {
                    SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
                }
            }
            else
            {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());
                SmartResolver.GetInstance<IScannerManager>().Resume(false);
            }
        }

        private bool orderHasItems()
        {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // Same rule as the back navigator: entries, item total and price must all be positive,
            // so a zero-priced order shows the no-items alert.
            return order.items.Count > 0 && order.totalItems > 0 && order.totalPrice > 0;
        }
    }
}

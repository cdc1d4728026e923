/*
 * View model for the checkout screen. It copies totals from the current order into bindable price
 * properties and navigates onward. updateView runs on view start and after RefreshOrder. On the
 * main thread it reads the order and raises change notifications for every property. Split-bill
 * state is not held here; it is read from and written to the shared transaction lifecycle manager.
 * Navigation goes to cart verification, or back to a screen that depends on the packaging and
 * edit-mode settings.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GoToCheckoutViewModel : MenuViewModel
    {
        /// <summary>
        /// Resolved when the view model is constructed, and used only for the split-bill flag.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager =
            SmartResolver.GetInstance<ITransactionLifecycleManager>();

        private SmartOrder order;
        private double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        /// <summary>
        /// Does nothing unless CheckAppUserIsActive passes for this view. The order fields,
        /// including the inherited _count and _orderId, are filled inside the main-thread action so
        /// that bound views see consistent values.
        /// </summary>
        public void updateView()
        {
            if (CheckAppUserIsActive("GoToCheckoutViewModel"))
            {
                InvokeOnMainThread((() =>
                {
                    order = GetSmartOrder();

                    _price = order.totalPrice;
                    _totalGrossPrice = order.totalGrossPrice;
                    _totalReductionPrice = order.totalDiscount;
                    _count = order.totalItems;
                    _orderId = order.id.ToString();
                    // One notification for all properties, raised after every backing field is
                    // set.
                    RaiseAllPropertiesChanged();
                }), true);
            }
        }

        public void goToVerify()
        {
            SmartNavigator.Instance.Navigate<VerifyCartViewModel>(null);
        }

        #region Price Properties

        public string Price
        {
            // Rounds to two decimals before formatting, so 12.3456 is shown as 12.35 in the
            // current culture's number format.
            get { return Math.Round(_price, 2).ToString(); }
            set
            {
                // Parsed with the current culture; text that is not a number throws here.
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2).ToString(); }
            set
            {
                _totalGrossPrice = double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        /// <summary>
        /// Unlike the two string prices, this exposes the raw double without rounding.
        /// </summary>
        public double TotalReductionPrice
        {
            get { return _totalReductionPrice; }
            set
            {
                _totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        #endregion

        public bool GetSplitBill()
        {
            return transactionLifecycleManager.SplitBill;
        }

        public void SetSplitBill(bool splitBill)
        {
            transactionLifecycleManager.SplitBill = splitBill;
        }

        public string getScanWaveDrawableName()
        {
            // The cart type comes from the current order, so the icon name follows the order's
            // cart configuration.
            var cartType = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
            // Builds a resource name such as checkout_view_X_icon, where X is the returned cart
            // type.
            return "checkout_view_" + cartType + "_icon";
        }

        /// <summary>
        /// Checks whether the order has been pushed, using the inherited order lookup, then
        /// refreshes the view before the optional callback runs. The loader is hidden for this
        /// check.
        /// </summary>
        public void RefreshOrder(Action callback)
        {
            var orderRefresh = new OrderRefresh();
            orderRefresh.CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () =>
            {
                updateView();
                callback?.Invoke();
            }, showLoader: false);
        }

        public void GoBack()
        {
            var useOwnPackagingEnabled = GetAppConfiguration().userFlowConfiguration.useOwnPackages;
            var isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;

            // Goes to the main screen when own packaging is off or edit mode is active. Only when
            // own packaging is on outside edit mode does it go to the known-items screen.
            if (!useOwnPackagingEnabled || isEditMode)
                SmartNavigator.Instance.Navigate<MainViewModel>(null);
            else
                SmartNavigator.Instance.Navigate<KnownItemsViewModel>(null);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            // Always returns the order-exists menu, whatever the order holds.
            return orderExistsComponents;
        }
    }
}

/*
 * Shows the current order's totals on the checkout screen, reports whether the order carries a
 * missing-weight notification, and offers retry, refresh and back actions. updateView caches the
 * order in a field, which containsWeightIntervention later reads.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;

namespace Shared
{
    public class EwpsViewModel : BaseCheckoutViewModel
    {
        /// <summary>
        /// Set only by updateView; stays null until the first refresh with an active user.
        /// </summary>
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
        /// Skipped when the app user is no longer active; otherwise the backing fields are filled
        /// on the main thread and one RaiseAllPropertiesChanged updates all bindings.
        /// </summary>
        private void updateView()
        {
            if(CheckAppUserIsActive("EwpsViewModel")) {

                InvokeOnMainThread(() =>
                {

                    order = GetSmartOrder();

                    _orderId = order.id.ToString();
                    _count = order.totalItems;
                    _price = order.totalPrice;
                    _totalGrossPrice = order.totalGrossPrice;
                    _totalReductionPrice = order.totalDiscount;
                    _totalItems = "Items: " + order.totalItems.ToString();
                    RaiseAllPropertiesChanged();
                });
            }
        }

        /// <summary>
        /// Rounded to two decimals for display; the setter throws on text double.Parse cannot read.
        /// </summary>
        public string Price
        {
            get { return Math.Round(_price, 2).ToString() ?? ""; }
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2).ToString() ?? ""; }
            set
            {
                _totalGrossPrice = double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public double TotalReductionPrice
        {
            get { return _totalReductionPrice; }
            set
            {
                _totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return checkoutFailedComponnets;
        }

        /// <summary>
        /// False when no order is cached or it has no intervention results; true as soon as one
        /// notification result carries exactly the message "itemWeightMissing".
        /// </summary>
        public bool containsWeightIntervention()
        {
            var interventions = order?.interventionResults;

            if (interventions == null)
            {
                return false;
            }

            foreach (var intervention in interventions)
            {
                if (intervention is NotificationInterventionResult && intervention.message == "itemWeightMissing")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the pushed-order check with the flag true, then clears the wave barcode and
        /// navigates back; unlike GoBack it does not open the main screen.
        /// </summary>
        public void Retry()
        {
            OrderRefresh orderHandler = new OrderRefresh();
            orderHandler.CheckOrderPushed((so, onSync, isBarcodeRequired) => ExecuteOrderlookupForOrderRefresh(so, onSync, isBarcodeRequired), () => {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            }, true);
        }

        public void GoBack()
        {
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
            SmartNavigator.Instance.Navigate<MainViewModel>();
        }

        /// <summary>
        /// Runs the check with the flag false, refreshes the view, then calls callback if it is not
        /// null.
        /// </summary>
        public void RefreshOrder(Action callback)
        {
            OrderRefresh orderHandler = new OrderRefresh();
            orderHandler.CheckOrderPushed((so, onSync, isBarcodeRequired) => ExecuteOrderlookupForOrderRefresh(so, onSync, isBarcodeRequired), () => {
                updateView();
                callback?.Invoke();
            }, false);
        }
    }
}

/*
 * Handles the single-cart case: on start it refreshes the order summary and immediately runs a
 * silent validation for cart 1. An order that is not yet validated is sent to the multiple-carts
 * screen.
 */
using System;
using MvvmCross.Commands;

namespace Shared
{
    public class VerifyCartViewModel : BaseVerifyCartViewModel
    {
        private double _price;

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            CheckAppUserIsActive(nameof(VerifyCartViewModel));
        }

        public override void OnViewStart()
        {
            updateView();

            GoVerifyCart(true);
        }

        private void updateView()
        {
            // An inactive user stops the refresh. Otherwise the fields are copied and all
            // properties are raised on the main thread.
            if (!CheckAppUserIsActive(nameof(VerifyCartViewModel)))
                return;

            InvokeOnMainThread(() =>
            {
                var order = GetSmartOrder();
                _orderId = order.id.ToString();
                _count = order.totalItems;
                _price = order.totalPrice;
                RaiseAllPropertiesChanged();
            });
        }

        /// <summary>
        /// Uses the same formatting as PaymentOptionsViewModel: two decimals in the current
        /// culture.
        /// </summary>
        public string Price
        {
            get => Math.Round(_price, 2).ToString() ?? "";
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public override void orderNotYetValidated(int cartNumber)
        {
            SmartNavigator.Instance.Navigate<VerifyMultipleCartsViewModel>();
        }

        protected override void ShowErrorWithMessage(SmartException exception)
        {
            // The alert is given an action that clears the scanned wave barcode and navigates back
            // through the checkout navigator.
            SmartPopup.Instance.Alert(exception, null, () =>
            {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            });
        }
    }
}

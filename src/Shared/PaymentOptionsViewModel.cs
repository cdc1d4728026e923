/*
 * Lists the store's payment options for the active order together with its rounded price, and
 * hands the chosen option to the payment options manager.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;

namespace Shared
{
    public class PaymentOptionsViewModel : MenuViewModel
    {

        protected List<PaymentOption> _paymentOptions = new List<PaymentOption>();
        private double _price;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            var order = GetSmartOrder();
            // Assigning through the property may select and execute the single option immediately,
            // before the price on the next line is copied.
            PaymentOptions = order.store.paymentOptions;
            _price = order.totalPrice;
        }

        public List<PaymentOption> PaymentOptions
        {
            get => _paymentOptions;
            set
            {
                _paymentOptions = value;

                // If there is only one payment option available, select it and skip this step
                if (_paymentOptions.Count == 1)
                {
                    var paymentOption = PaymentOptions[0];
                    PaymentSelectedCommand.Execute(paymentOption);
                }
                else
                {
                    RaisePropertyChanged(() => PaymentOptions);
                }
            }
        }

        public string Price
        {
            // Rounded to two decimals and formatted with the current culture. The setter uses
            // double.Parse, which throws on text that is not a number.
            get => Math.Round(_price, 2).ToString() ?? "";
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        /// <summary>
        /// A new command is built on every read of this property.
        /// </summary>
        public virtual IMvxCommand PaymentSelectedCommand => new MvxCommand<PaymentOption>(payment =>
        {
            SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption(payment);
        });

        public override List<MenuComponent> getMenuComponents()
        {
            return checkoutComponets;
        }
    }
}

/*
 * Routes checkout to a payment screen. The parameterless HandlePaymentOption goes straight to the
 * handler of the store's only option when there is exactly one, and otherwise opens the options
 * list. The typed overload switches on the option type and calls abstract hooks that subclasses
 * implement. NavigateBackFromPaymentView mirrors that choice: with more than one option it returns
 * to the list, and otherwise it delegates to the checkout navigator's NavigateBack.
 */
using System;

namespace Shared
{
    public abstract class PaymentOptionsManager : IPaymentOptionsManager
    {
        public virtual void HandlePaymentOption()
        {
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // Requires a current order with a store and an option list, none of which are
            // null-checked on this path; zero options takes the else branch and opens the list
            // screen.
            if (smartOrder.store.paymentOptions.Count == 1)
            {
                HandlePaymentOption(smartOrder.store.paymentOptions[0]);
            }
            else
            {
                SmartNavigator.Instance.Navigate<PaymentOptionsViewModel>();
            }
        }

        public void HandlePaymentOption(PaymentOption option)
        {
            // ICBC and any other type without a case match nothing, so the call has no effect for
            // them.
            switch (option.paymentOptionsType)
            {
                case PaymentOptionsType.CreditCard:
                    showCreditCardViewModel();
                    break;
                case PaymentOptionsType.Cashier:
                    showCashierViewModel();
                    break;
                case PaymentOptionsType.AliPay:
                    showAliPayViewModel();
                    break;
                case PaymentOptionsType.WeChat:
                    showWeChatPayViewModel();
                    break;
                case PaymentOptionsType.DigitalWallet:
                    showDigitalWalletViewModel();
                    break;
                case PaymentOptionsType.OTH:
                    var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                    // The OTH hook receives the store's option count; for example, it gets 1 when
                    // OTH is the store's only option.
                    sendOTHRequest(smartOrder.store.paymentOptions.Count);
                    break;
                case PaymentOptionsType.PaymentTower:
                    showPaymentTowerViewModel();
                    break;
            }
        }

        protected abstract void showCreditCardViewModel();

        protected abstract void showCashierViewModel();

        protected abstract void showDigitalWalletViewModel();

        protected abstract void showWeChatPayViewModel();

        protected abstract void showAliPayViewModel();

        protected abstract void sendOTHRequest(int numberOfPaymentOptions);

        protected abstract void showPaymentTowerViewModel();

        public void NavigateBackFromPaymentView()
        {
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // With 0 or 1 options, or when the order, its store or its list is null, control falls
            // back to the checkout navigator.
            if (smartOrder?.store?.paymentOptions != null && smartOrder.store.paymentOptions.Count > 1)
            {
                SmartNavigator.Instance.Navigate<PaymentOptionsViewModel>();
                return;
            }

            SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
        }
    }
}

/*
 * Routes checkout to a payment screen for WelviTec. When the store offers exactly two payment
 * options and each is of the credit card or cashier type, HandlePaymentOption goes straight to the
 * payment tower. In every other case the base manager decides. The order comes from the
 * transaction lifecycle manager registered with SmartResolver. The cashier and payment-tower
 * overrides navigate to their view models, and the other hooks do nothing.
 */
using com.mivalin.payment.cashier.pendingOrder.core;
using com.mivalin.payment.PaymentTower.core;
using Shared;

namespace com.mivalin.ext.WelviTec.core
{
    public class WelviTecPaymentOptionsManager : PaymentOptionsManager
    {
        public override void HandlePaymentOption()
        {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            bool only2CashPayments = false;
            // For example, {CreditCard, Cashier} or {CreditCard, CreditCard} keeps the flag true,
            // while a pair that holds any other type clears it.
            if (order.store.paymentOptions.Count == 2)
            {
                only2CashPayments = true;
                foreach (PaymentOption paymentOption in order.store.paymentOptions)
                {
                    if (only2CashPayments)
                    {
                        if (paymentOption.paymentOptionsType == PaymentOptionsType.CreditCard || paymentOption.paymentOptionsType == PaymentOptionsType.Cashier)
                        {
                            only2CashPayments = true;
                        }
                        else
                        {
                            // The first option of another type ends the scan, so base handling
                            // runs.
                            only2CashPayments = false;
                            break;
                        }
                    }
                }
                if (only2CashPayments)
                {
                    showPaymentTowerViewModel();
                    return;
                }
            }
            // Reached when the count isn't two or either option is of another type.
            base.HandlePaymentOption();
        }

        protected override void sendOTHRequest(int numberOfPaymentOptions)
        {
            //Method disabled for WelviTec
        }
        
        protected override void showAliPayViewModel()
        {
            //Method disabled for WelviTec
        }

        protected override void showCashierViewModel()
        {
            // Opens the POS payment screen with no navigation argument.
            SmartNavigator.Instance.Navigate<PosPaymentViewModel>(null);
        }

        protected override void showCreditCardViewModel()
        {
            //Method disabled for WelviTec
        }

        protected override void showDigitalWalletViewModel()
        {
            //Method disabled for WelviTec
        }

        protected override void showPaymentTowerViewModel()
        {
            SmartNavigator.Instance.Navigate<PaymentTowerViewModel>(null);
        }

        protected override void showWeChatPayViewModel()
        {
            //Method disabled for WelviTec
        }
    }
}

/*
 * Limits the payment options to the cashier path. Only showCashierViewModel acts, opening
 * PosPaymentViewModel with no navigation parameters. Every other override here, including
 * sendOTHRequest, is empty, so choosing any other option does nothing.
 */
using com.mivalin.payment.cashier.pendingOrder.core;
using Shared;
using System.Collections.Generic;

namespace com.mivalin.payment.cashier.pendingOrder.core
{
	public class CashierOnlyPaymentOptionsManager : PaymentOptionsManager
	{
		protected override void showAliPayViewModel()
		{
		}
		protected override void showCashierViewModel()
		{
			SmartNavigator.Instance.Navigate<PosPaymentViewModel>((Dictionary<string, string>)null);
		}
		protected override void showCreditCardViewModel()
		{
		}
		protected override void showDigitalWalletViewModel()
		{
		}
		protected override void showWeChatPayViewModel()
		{
		}
		protected override void sendOTHRequest(int numberOfPaymentOptions)
		{
		}
		protected override void showPaymentTowerViewModel()
		{
		}
    }
}

/*
 * Routes only the payment tower option to a screen, using PaymentTowerViewModel. Every other
 * override, including the OTH request, is empty, so those options do nothing in this manager.
 */
using Shared;
namespace com.mivalin.payment.PaymentTower.core
{
	public class PaymentTowerPaymentOptionsManager : PaymentOptionsManager
	{
		protected override void sendOTHRequest(int numberOfPaymentOptions)
		{
		}

		protected override void showAliPayViewModel()
		{
		}

		protected override void showCashierViewModel()
		{
		}

		protected override void showCreditCardViewModel()
		{
		}

		protected override void showDigitalWalletViewModel()
		{
		}

		protected override void showPaymentTowerViewModel()
		{
			SmartNavigator.Instance.Navigate<PaymentTowerViewModel>(null);
		}

		protected override void showWeChatPayViewModel()
		{
		}
	}
}

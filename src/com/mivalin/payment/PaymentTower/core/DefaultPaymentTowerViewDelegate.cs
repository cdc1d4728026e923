/*
 * Supplies the localization key used as the payment tower finish screen's title.
 */
namespace com.mivalin.payment.PaymentTower.core
{
	public class DefaultPaymentTowerViewDelegate : IPaymentTowerViewDelegate
	{
		public string GetFinishTitleKey()
		{
			return "paymentTowerFinishTitle";
		}
	}
}

/*
 * Supplies the finish-title localization key for the self-scan variant.
 */
namespace com.mivalin.payment.PaymentTower.core
{
	public class SelfScanPaymentTowerViewDelegate : IPaymentTowerViewDelegate
	{
		public string GetFinishTitleKey()
		{
			return "paymentTowerFinishTitleHHD";
		}
	}
}

/*
 * Shows the screen reached after a ticket loads successfully. Its title key comes from whichever
 * IPaymentTowerViewDelegate is registered, and the rate popup is controlled by app configuration.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.payment.PaymentTower.core
{
	public class PaymentTowerFinishViewModel : MenuViewModel
	{
		/// <summary>
		/// Resolved when the view model is constructed, so the delegate must already be registered
		/// by then.
		/// </summary>
		private IPaymentTowerViewDelegate viewDelegate = SmartResolver.GetInstance<IPaymentTowerViewDelegate>();

		public override List<MenuComponent> getMenuComponents()
		{
			return checkoutComponets;
		}

		public void navigateBack()
		{
			// Returns to the scanning screen with no navigation parameter.
			SmartNavigator.Instance.Navigate<PaymentTowerViewModel>(null);
		}

		public bool shoudShowRatePopup()
		{
			return GetAppConfiguration().userFlowConfiguration.shouldPresentRatePopup;
		}

		public string getFinishTitle()
		{
			return LanguageUtils.LocalizedString(viewDelegate.GetFinishTitleKey());
		}
	}
}

/*
 * Answers questions about the current order and decides the next screen. moveForeward resets the
 * transaction for released or cancelled orders. It routes validated orders with pending approvals
 * or a split bill to their screens, and hands locked, pending or validated orders to the payment
 * options manager. It returns true only when it navigated or handed off.
 */
using System.Collections.Generic;
using System.Linq;
namespace Shared
{
	public class LocalizetionHelper
	{
		/// <summary>
		/// Resolved once, when the helper is created, and not on each call.
		/// </summary>
		public ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

		public bool hasOrder() { return transactionLifecycleManager.GetSmartOrder() != null; }

		public bool hasCarts() { return hasOrder() && transactionLifecycleManager.GetSmartOrder().carts.Count > 0; }

		public bool hasMemberCard() { return hasOrder() ? !string.IsNullOrEmpty(transactionLifecycleManager.GetSmartOrder()?.memberId) : false; }

		public void goToMainViewModel(bool shouldDelayScanner)
		{
			var param = new Dictionary<string, string>();
			// bool.ToString passes the flag as "True" or "False".
			param.Add("shouldDelayScanner", shouldDelayScanner.ToString());

			SmartNavigator.Instance.Navigate<MainViewModel>(param);
		}

		public bool moveForeward()
		{
			var smartOrder = transactionLifecycleManager.GetSmartOrder();
			if (smartOrder == null)
			{
				return false;
			}

			if (smartOrder.status == OrderStatus.Released || smartOrder.status == OrderStatus.Cancelled)
			{
				transactionLifecycleManager.Reset();
				return false;
			}
			// An intervention blocks only when it is triggered, requires approval and is not yet
			// approved. This check runs before the split-bill check, so an order with both goes to
			// the interventions screen.
			if (smartOrder.status == OrderStatus.Validated && smartOrder.interventionResults != null && smartOrder.interventionResults.Any(ir => !ir.approved && ir.triggered && ir.approvalRequired))
			{
				SmartNavigator.Instance.Navigate<UnApprovedInterventionsViewModel>(null);
				return true;
			}

			if (smartOrder.status == OrderStatus.Validated && transactionLifecycleManager.SplitBill)
			{
				SmartNavigator.Instance.Navigate<SplitBillViewModel>(null);
				return true;
			}

			if (smartOrder.status == OrderStatus.Locked ||
				smartOrder.status == OrderStatus.Pending ||
				smartOrder.status == OrderStatus.Validated)
			{
				SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
				return true;
			}

			return false;
		}
	}
}

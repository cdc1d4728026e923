/*
 * Loads an order for an admin by first trying to take it over for the current operator, and falls
 * back to a plain lookup through the base class when the takeover fails. Entering edit mode skips
 * the takeover and opens the order editor directly, but only when an order is already held.
 */
using System;

namespace Shared
{
	public class AdminHijackOrderDetailsHandler : AdminLookupOrderDetailsHandler
	{
		public override void GetOrderDetails(long orderId, Action<bool> callback = null)
		{
			var hijackOrderActionHandler = SmartResolver.GetInstance<IHijackOrderActionHandler>();
			var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();

			hijackOrderActionHandler.Initialize(userLifecycleManager.GetOpertorId().Value, orderId);

			executeActionHandlerAsync(hijackOrderActionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				// Only HijackFailed retries with the base lookup, which receives the same
				// callback; every other outcome answers the caller here.
				if (outcome == ActionHandlerOutcome.HijackFailed)
				{
					base.GetOrderDetails(orderId, callback);
				}
				else
				{
					var isSuccess = outcome == ActionHandlerOutcome.Success || outcome == ActionHandlerOutcome.OrderAlreadyPushed;
					callback?.Invoke(isSuccess);
				}
			});
		}

		public override void EnterEditMode()
		{
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			if (transactionLifecycleManager.GetSmartOrder() != null)
			{
				var adminNavigator = SmartResolver.GetInstance<IAdminNavigatior>();
				adminNavigator.NavigateToEditOrder();
			}
		}
	}
}

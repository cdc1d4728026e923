/*
 * Lets an admin load orders and enter edit mode by building action handlers from the resolver and
 * handing them to an executor delegate supplied through Initialize. Initialize must run before
 * GetOrderDetails or EnterEditMode, because both invoke that delegate. Results reach callers only
 * through callbacks: a bool for lookups, and navigation or an alert for edit entry.
 */
using System;
namespace Shared
{
	public class AdminLookupOrderDetailsHandler : IAdminOrderDetailsHandler
	{
		#region IAdminOrderDetailsHandler implementation

		/// <summary>
		/// Set by Initialize; it stays null if Initialize is not called or is called without an
		/// argument.
		/// </summary>
		protected Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync;

		public void Initialize(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
		{
			this.executeActionHandlerAsync = executeActionHandlerAsync;
		}
            
        public virtual void GetOrderDetails(long orderId, Action<bool> callback = null)
        {
			var orderLookupActionHandler = SmartResolver.GetInstance<IOrderLookupActionHandler>();
			orderLookupActionHandler.Initialize(orderId: orderId);

			executeActionHandlerAsync(orderLookupActionHandler, true, (ActionHandlerOutcome outcome) => 
			{
				// Only OrderLookupComplete counts as success, so OrderLookupNoOrder and every
				// other outcome report false.
				var isSuccess = outcome == ActionHandlerOutcome.OrderLookupComplete;
				callback?.Invoke(isSuccess);
			});
        }

		public virtual void EnterEditMode()
		{
			ExecuteHijackOrderActionHandler();
		}
		#endregion

		#region Private methods

		private void ExecuteHijackOrderActionHandler() 
		{
			var hijackOrderActionHandler = SmartResolver.GetInstance<IHijackOrderActionHandler>();
			var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

			// Takes the id of the order currently held by the transaction lifecycle manager, so an
			// order must already be loaded.
			hijackOrderActionHandler.Initialize(userLifecycleManager.GetOpertorId().Value, transactionLifecycleManager.GetSmartOrder().id);

			executeActionHandlerAsync(hijackOrderActionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				// Outcomes other than Success and OrderAlreadyPushed end here, with no navigation
				// or message.
				if (outcome == ActionHandlerOutcome.Success)
				{
					var adminNavigator = SmartResolver.GetInstance<IAdminNavigatior>();
					adminNavigator.NavigateToEditOrder();
				}
				else if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
				{
					SmartPopup.Instance.Alert(new OrderPushedExcpetion());
				}
			});
		}

		#endregion
	}
}

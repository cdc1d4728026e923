/*
 * Loads a scanned ticket into the current transaction and reports the result as an
 * ActionHandlerOutcome. ExecuteAsync passes the stored identifiers and SuccessCallback to a
 * resolved service agent, then runs it through the base class. SuccessCallback stores the order
 * and any shopper in the transaction manager. It is the only place this class assigns Success.
 */
using System.Threading.Tasks;
using Shared;

namespace com.mivalin.payment.PaymentTower.core
{
	public class LoadTicketActionHandler : ActionHandlerBase, ILoadTicketActionHandler
	{
		private string stationId;
		private long orderId;

		/// <summary>
		/// Must be called before ExecuteAsync. Otherwise the agent receives a null stationId and an
		/// orderId of 0.
		/// </summary>
		public void Initialize(string stationId, long orderId)
		{
			this.stationId = stationId;
			this.orderId = orderId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var loadTicketServiceAgent = SmartResolver.GetInstance<ILoadTicketServiceAgent>();

			loadTicketServiceAgent.Initialize(stationId, orderId, SuccessCallback);

			await base.ExecuteAsync(loadTicketServiceAgent);

			// Returns the shared outcome field after the agent run completes, so the result
			// depends on whether SuccessCallback fired.
			return outcome;
		}

		private void SuccessCallback(SmartOrder order, Shopper shopper)
		{
			var transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

			transactionManager.SetSmartOrder(order);

			// A missing shopper leaves whatever shopper the transaction manager already holds.
			if (shopper != null)
			{
				transactionManager.SetShopper(shopper);
			}

			outcome = ActionHandlerOutcome.Success;
		}
	}
}

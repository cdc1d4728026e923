/*
 * Releases an order and writes the returned order and shopper back to the transaction lifecycle
 * manager. The writes are keyed by the order id and by the shopper id captured at Initialize. When
 * igonreErrors is set, network and reported errors skip the base handling; only the error code is
 * recorded in the service error inspector.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class ReleaseOrderActionHandler : ActionHandlerBase, IReleaseOrderActionHandler
	{
		#region IReleaseOrderActionHandler Members

		private long orderId;
		private long? shopperId;
		private bool igonreErrors;

		public void Initialize(long orderId, bool igonreErrors)
		{
			this.orderId = orderId;
			// Captured here, so a shopper change between Initialize and execution is not seen.
			this.shopperId = ShopperUtils.getShopperId();
			this.igonreErrors = igonreErrors;
		}

		#region Override of ActionHandlerBase

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IReleaseOrderServiceAgent>();
			serviceAgent.initialize(orderId, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		#region Private methods

		private void callback(SmartOrder smartOrder, Shopper shopper)
		{
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			transactionLifecycleManager.SetSmartOrderForId(smartOrder, orderId);
			transactionLifecycleManager.SetShopperForId(shopper, shopperId);

			generateOutcome();
		}

		private void generateOutcome()
		{
			// Every completed callback counts as Success, and the returned order and shopper are
			// not examined.
			outcome = ActionHandlerOutcome.Success;
		}

		#endregion

		#endregion


		protected override void handleNetworkException(SmartException smartException)
		{
			if (igonreErrors)
			{
				// If no inspector resolves, the error code is recorded nowhere and execution
				// continues without any report.
				var serverErrorInspector = SmartResolver.GetInstance<IServiceErrorModelInspector>();
				if (serverErrorInspector != null)
				{
					serverErrorInspector.errorCode = smartException.code;
				}
			}
			else
			{
				base.handleNetworkException(smartException);
			}
		}

		protected override void ReportError(SmartException smartException)
		{
			if (igonreErrors)
			{
				var serverErrorInspector = SmartResolver.GetInstance<IServiceErrorModelInspector>();
				if (serverErrorInspector != null)
				{
					serverErrorInspector.errorCode = smartException.code;
				}
			}
			else
			{
				base.ReportError(smartException);
			}
		}
		#endregion
	}
}

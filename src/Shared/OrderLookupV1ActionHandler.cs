/*
 * Looks up an order by order id or device id, both optional. It stores the result as the current
 * order and reports OrderLookupComplete, or OrderLookupNoOrder when the result is null.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class OrderLookupV1ActionHandler : ActionHandlerBase, IOrderLookupV1ActionHandler
	{
		private long? orderId;
		private long? deviceId;

		public void Initialize(long? orderId = null, long? deviceId = null)
		{
			this.orderId = orderId;
			this.deviceId = deviceId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IOrderLookupV1ServiceAgent>();
			serviceAgent.Initialize(orderId, deviceId, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(SmartOrder order)
		{
			// A null result is also passed to SetSmartOrder before the outcome is set.
			SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
			generateOutcome(order);
		}

		private void generateOutcome(SmartOrder order)
		{
			outcome = order == null
				? ActionHandlerOutcome.OrderLookupNoOrder
				: ActionHandlerOutcome.OrderLookupComplete;
		}

		protected override void ReportError(SmartException smartException)
		{
			// A service-not-found error returns without base reporting and leaves outcome as the
			// base holds it.
			if (smartException.code == SmartException.ServiceNotFoundExceptopnCode)
			{
				return;
			}

			base.ReportError(smartException);
		}
	}
}

/*
 * Runs the post-order step. Initialize stores the order id and item details, so it has to come
 * before ExecuteAsync. ExecuteAsync passes them, with SuccessCallback, to a resolved
 * IPostOrderServiceAgent, awaits the base execution and returns whatever outcome holds afterwards.
 * SuccessCallback stores a non-null returned order through ITransactionLifecycleManager and marks
 * the step as a success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.payment.cashier.core
{
	/// <summary>
	/// Posts the order to the cashier; the order the server returns becomes the current one.
	/// </summary>
	public class PostOrderActionHandler : ActionHandlerBase, IPostOrderActionHandler
	{
		private long orderId;
		private List<SplitableScannedItemContract> itemDetails;

		public void Initialize(long orderId, List<SplitableScannedItemContract> itemDetails)
		{
			this.orderId = orderId;
			this.itemDetails = itemDetails;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IPostOrderServiceAgent>();
			serviceAgent.Initialize(orderId, itemDetails, SuccessCallback);
			await base.ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void SuccessCallback(SmartOrder order)
		{
			if (order != null)
				SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
			// Success is set even when the agent passes null, so callers go on as if posted while
			// the current order stays unchanged.
			outcome = ActionHandlerOutcome.Success;
		}
	}
}

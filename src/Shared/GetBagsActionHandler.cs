/*
 * Fetches bag items for the store set by Initialize and hands them to the bags inspector, whose
 * setter syncs them with the current order.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetBagsActionHandler : ActionHandlerBase, IGetBagsActionHandler
	{
		private long storeId;

		public void Initialize(long storeId)
		{
			this.storeId = storeId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetBagsServiceAgent>();
			serviceAgent.Initialize(successCallback, storeId);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(System.Collections.Generic.List<ScannedItem> bags)
		{
			SmartResolver.GetInstance<IBagsModelInspector>().Bags = bags;
			// Success is set only after the list has been stored.
			outcome = ActionHandlerOutcome.Success;
		}
	}
}

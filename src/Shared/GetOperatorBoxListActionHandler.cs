/*
 * Fetches the operator's box list for the store set by Initialize and stores it in the box list
 * inspector. Success is set only once the list is stored.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetOperatorBoxListActionHandler : ActionHandlerBase, IGetOperatorBoxListActionHandler
	{
		private long storeId;

		public void Initialize(long storeId)
		{
			this.storeId = storeId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetOperatorBoxListServiceAgent>();
			// This agent takes the store id before the callback.
			serviceAgent.Initialize(storeId, successCallback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(System.Collections.Generic.List<SmartBox> boxes)
		{
			SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Boxes = boxes;
			outcome = ActionHandlerOutcome.Success;
		}
	}
}

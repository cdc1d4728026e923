/*
 * Fetches the live weight for one box through a service agent and stores it on the operator box
 * model inspector. The box id from Initialize is passed to the agent, and the callback sets
 * Success.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetLiveWeightActionHandler : ActionHandlerBase, IGetLiveWeightActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetLiveWeightServiceAgent>();
            serviceAgent.Initialize(boxId, successCallback);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// The weight is written through the LiveWeight setter, so listeners get a property-changed
        /// notification.
        /// </summary>
        public void successCallback(System.Double liveWeight)
        {
            var modelInspector = SmartResolver.GetInstance<IOperatorBoxModelInspector>();
            modelInspector.LiveWeight = liveWeight;
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

/*
 * Fetches the live image for one box through a service agent and stores the bytes on the operator
 * box model inspector. Initialize must set the box id before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetLiveImageActionHandler : ActionHandlerBase, IGetLiveImageActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetLiveImageServiceAgent>();
            serviceAgent.Initialize(boxId, SuccessCallback);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// Stores the raw bytes as they arrive and marks the outcome Success. A null array would be
        /// stored as-is.
        /// </summary>
        private void SuccessCallback(byte[] byteContent)
        {
            var modelInspector = SmartResolver.GetInstance<IOperatorBoxModelInspector>();
			modelInspector.LiveImage = byteContent;
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

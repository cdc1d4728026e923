/*
 * Sends a reboot request for one box through a service agent. The callback takes no data and sets
 * the outcome to Success.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RebootWaverActionHandler : ActionHandlerBase, IRebootWaverActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IRebootWaverServiceAgent>();
            // The box id from Initialize is passed as given. A null id is not checked here.
            serviceAgent.Initialize(boxId, SuccessCallback);
            await ExecuteAsync(serviceAgent);

            return outcome;
        }
			
        private void SuccessCallback()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

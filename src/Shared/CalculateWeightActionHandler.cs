/*
 * Calls the weight-calculation service agent and reports success when the agent's callback fires.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class CalculateWeightActionHandler : ActionHandlerBase, ICalculateWeightActionHandler
    {
        public void Initialize()
        {
        }

        /// <summary>
        /// The callback ignores the response body. Outcome becomes Success only if the agent
        /// invokes it during the awaited base ExecuteAsync; otherwise whatever outcome the base
        /// left is returned.
        /// </summary>
        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<ICalculateWeightServiceAgent>();
            serviceAgent.Initialize((response) =>
            {
                generateOutcome();
            });

            await ExecuteAsync(serviceAgent);

            return outcome;

        }

        void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            // Fail silently because we do not want to interrupt the customer's shopping experience
            return;
        }
    }
}

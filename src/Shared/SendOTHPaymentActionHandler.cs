/*
 * Sends a list of ids to a payment service agent and reports success through its callback.
 */
using System;
using System.Threading.Tasks;
using com.mivaLin.ServiceAgent;

namespace Shared
{
    public class SendOTHPaymentActionHandler : ActionHandlerBase, ISendOTHPaymentActionHandler
    {
        long[] ids;
        /// <summary>
        /// Must run before ExecuteAsync; the array is passed to the agent as given.
        /// </summary>
        public void Initialize(long[] ids) 
        {
            this.ids = ids;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync() 
        {
            var serviceAgent = SmartResolver.GetInstance<ISendOTHPaymentServiceAgent>();
            serviceAgent.Initialize(ids, (response) => 
            {
                generateOutcome();
            });

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// Empty override, so errors from this call are not reported and the outcome stays whatever
        /// the base left.
        /// </summary>
        protected override void ReportError(SmartException smartException)
        {
            
        }

        void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

/*
 * Approves an intervention through a resolved service agent and records the approved order and
 * shopper in the shared transaction lifecycle manager. Initialize must run before ExecuteAsync,
 * because the agent is set up from the stored intervention result. The base ExecuteAsync runs the
 * agent, which reports success through calback. That callback is the only place here that sets
 * outcome to interventionApproved.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ApproveInterventionActionHandler : ActionHandlerBase, IApproveInterventionActionHandler
    {
        private AbstractInterventionResult interventionResult;

        public void Initialize(AbstractInterventionResult interventionResult)
        {
            this.interventionResult = interventionResult;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync() {
            var approveInterventionAgent = SmartResolver.GetInstance<IApproveInterventionServiceAgent>();
            // The approver id and the intervention id both come from the result passed to
            // Initialize. The callback is handed to the agent so that a successful approval
            // updates shared state.
            approveInterventionAgent.Initialize(interventionResult.id, interventionResult.approverId, calback);
            await ExecuteAsync(approveInterventionAgent);
            return outcome;
        }

        /// <summary>
        /// Stores the order before the shopper in the lifecycle manager, then sets the outcome that
        /// ExecuteAsync returns.
        /// </summary>
        void calback(SmartOrder order, Shopper shopper)
        {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            transactionLifecycleManager.SetShopper(shopper);
            generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        {
            outcome = ActionHandlerOutcome.interventionApproved;
        }
    }
}

/*
 * Action handler that unlocks an order through a service agent. Initialize must be called first to
 * set the order id and an optional operator user id. ExecuteAsync hands those to the agent along
 * with a callback and waits for the base execution. When the callback fires, the returned order
 * and shopper replace the transaction manager's current ones and the outcome becomes Success. If
 * the callback never fires, ExecuteAsync returns whatever outcome the base execution left.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderUnlockActionHandler : ActionHandlerBase, IOrderUnlockActionHandler
    {
        private long orderId;
        /// <summary>
        /// Null when no operator is given; it is passed to the agent unchanged.
        /// </summary>
        private long? operatorUserId;

        public void Initialize(long orderId, long? operatorUserId = null)
        {
            this.orderId = orderId;
            this.operatorUserId = operatorUserId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IOrderUnlockServiceAgent>();
            // The callback is registered before execution so the agent can deliver the unlocked
            // order during base.ExecuteAsync.
            serviceAgent.Initialize(orderId, operatorUserId, this.callback);
            await base.ExecuteAsync(serviceAgent);
            return this.outcome;
        }

        private void callback(SmartOrder order, Shopper shopper)
        {
            var manager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            // The order is set before the shopper, and the outcome is marked Success only after
            // both are stored.
            manager.SetSmartOrder(order);
            manager.SetShopper(shopper);
            this.generateOutcome();
        }

        private void generateOutcome()
        {
            this.outcome = ActionHandlerOutcome.Success;
        }
    }
}

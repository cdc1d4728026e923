/*
 * Recovers an order for a given order id and device id through the order-recovery service agent.
 * The recovered order goes into the order recovery model inspector, the shopper is set on the
 * transaction lifecycle manager, and the outcome becomes OrderRecoveryComplete. Initialize must
 * run before ExecuteAsync because it resolves that inspector.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderRecoveryActionHandler : ActionHandlerBase, IOrderRecoveryActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="deviceId">Id of the active device.</param>
        private long orderId;
        private long deviceId;
        private IOrderRecoveryModelInspector orderRecoveryModelInspector;

        public void Initialize(long orderId, long deviceId)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
            orderRecoveryModelInspector = SmartResolver.GetInstance<IOrderRecoveryModelInspector>();
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IOrderRecoveryServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderRecoveryServiceAgent>();
            serviceAgent.Initialize(orderId, deviceId, this.callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder order, Shopper shopper)
        {
            // The order is stored only in the recovery inspector; unlike the change-order
            // handlers, it is not set as the transaction's smart order.
            orderRecoveryModelInspector.Order = order;
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetShopper(shopper);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.OrderRecoveryComplete;
        }
    }
}

using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    /// <summary>
    /// Takes an order over for the operator and makes it the current order. A pushed order gives
    /// OrderAlreadyPushed; any other error gives HijackFailed.
    /// </summary>
    public class HijackOrderActionHandler : ActionHandlerBase, IHijackOrderActionHandler
    {
        private long operatorId;
        private long orderId;

        public void Initialize(long operatorId, long orderId)
        {
            this.operatorId = operatorId;
            this.orderId = orderId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IHijackOrderServiceAgent>();
            serviceAgent.Initialize(operatorId, orderId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder order, Shopper shopper)
        {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            transactionLifecycleManager.SetShopper(shopper);
            outcome = ActionHandlerOutcome.Success;
        }

        /// <summary>
        /// An order tied to no device still comes with the warning, so it is taken and the warning
        /// is shown.
        /// </summary>
        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning orderWarning)
            {
                callback(orderWarning.smartOrder, orderWarning.shopper);
            }
            base.ReportWarning(smartWarning);
        }

        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == SmartException.OrderPushedExcpetionCode)
            {
                outcome = ActionHandlerOutcome.OrderAlreadyPushed;
                return;
            }
            outcome = ActionHandlerOutcome.HijackFailed;
            base.ReportError(smartException);
        }
    }
}

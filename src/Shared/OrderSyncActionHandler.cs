/*
 * Sends locally collected scanned items for an order to the server through a sync service agent
 * and turns the result into an outcome. Initialize must run first to supply the order id, the
 * items and the warning callback. On success the returned order and shopper replace the shared
 * ones. An order that was already pushed, and a network failure, are both reported as outcomes
 * rather than as errors.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderSyncActionHandler : ChangeOrderActionHandler, IOrderSyncActionHandler
    {
        private long orderId;
        private List<ScannedItem> scannedItems;

        public void Initialize(long orderId, List<ScannedItem> scannedItems,
            System.Action<ActionHandlerOutcome> warningCallback)
        {
            this.orderId = orderId;
            this.scannedItems = scannedItems;
            this.warningCallback = warningCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var orderSyncAgent = SmartResolver.GetInstance<IOrderSyncServiceAgent>();
            orderSyncAgent.Initialize(orderId, scannedItems, successCallback);
            await ExecuteAsync(orderSyncAgent);
            return outcome;
        }

        /// <summary>
        /// Calls the base first, which stores the shopper, then stores the returned order and sets
        /// outcome to Success.
        /// </summary>
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            GenerateOutcome();
        }

        private void GenerateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void ReportError(SmartException smartException)
        {
            // An already-pushed order becomes an outcome, and the base error reporting is skipped
            // for it.
            if (smartException.code == SmartException.OrderPushedExcpetionCode)
            {
                outcome = ActionHandlerOutcome.OrderAlreadyPushed;
            }
            else
            {
                base.ReportError(smartException);
            }
        }

        /// <summary>
        /// On a network failure only the outcome changes; the local order is left as it is.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }
    }
}

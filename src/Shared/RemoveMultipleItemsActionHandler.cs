/*
 * Removes several barcodes from an order through a service agent. If the network is down, it falls
 * back to a local change to the active order. Initialize stores the order id, barcode parameters,
 * the removeAll flag and the warning callback, and ExecuteAsync passes them to the agent. A
 * successful response replaces the shared order and shopper. A network failure can apply a
 * single-barcode removal through OfflineItemHandler and then returns Offline.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RemoveMultipleItemsActionHandler : ChangeOrderActionHandler, IRemoveMultipleItemsActionHandler
    {
        private long orderId;
        private List<BarcodeParameters> barcodeParameters;
        private bool removeAll;

        public void Initialize(long orderId, List<BarcodeParameters> barcodeParameters, bool removeAll,
            System.Action<ActionHandlerOutcome> warningCallback)
        {
            this.orderId = orderId;
            this.barcodeParameters = barcodeParameters;
            this.removeAll = removeAll;
            this.warningCallback = warningCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var orderRemoveMultipleItemsAgent = SmartResolver.GetInstance<IRemoveMultipleItemsServiceAgent>();
            orderRemoveMultipleItemsAgent.Initialize(orderId, barcodeParameters, removeAll, successCallback);
            await ExecuteAsync(orderRemoveMultipleItemsAgent);
            return outcome;
        }

        /// <summary>
        /// Stores the shopper through the base call, then the returned order, then sets Success.
        /// </summary>
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            handleOfflineRequest();
        }

        private void handleOfflineRequest()
        {
            // Only a request with exactly one barcode is applied locally; larger requests just
            // return Offline.
            if (barcodeParameters.Count == 1)
            {
                var barcodeParameter = barcodeParameters[0];
                var smartBarcode = barcodeParameter.barcode;
                // The removal count is negated into a signed change, so a parameter quantity of 2
                // becomes -2 for the offline item and the merge.
                var quantity = barcodeParameter.quantity * -1;
                var offlineItemHandler = new OfflineItemHandler();
                var scannedItem =
                    offlineItemHandler.generateOfflineScannedItem(smartBarcode.Data, quantity, BarcodeEntryAction.SCANNED);
                // Skips the local change when the barcode data is an empty string.
                if (scannedItem.scannedBarcode != "")
                {
                    offlineItemHandler.addOrUpdateOfflineItemInActiveOrder(scannedItem, quantity);
                    // Clearing lines after the merge drops any line that this removal brought to
                    // zero or below.
                    offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();
                }
            }

            outcome = ActionHandlerOutcome.Offline;
        }
    }
}

/*
 * Adds a scanned barcode to the active order through the add-scanned-item service agent and turns
 * the agent's callbacks into one ActionHandlerOutcome. Initialize stores the request fields and
 * must run before ExecuteAsync, which hands them to the agent and returns the outcome field after
 * the await. A successful reply replaces the transaction's order. A network failure instead
 * records the item locally and yields Offline. Department-not-found, overweight and linked-item
 * replies get their own handling, and everything else falls to the base class.
 */
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class AddScannedItemActionHandler : ChangeOrderActionHandler, IAddScannedItemActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="barcode">Scanned barcode.</param>
        /// <param name="entryMethod">Method used to add the item (Create.SCANNED, Create.QUICK_BARCODE, or Create.MANUAL_BARCODE).</param>
        /// <param name="quantity">Quantity of the scanned item.</param>
        /// <param name="warningCallback">Warning callback.</param>
        private long orderId;
        private string barcode;
        protected BarcodeEntryMethod entryMethod;
        protected int quantity;
        /// <summary>
        /// Optional id of an existing scanned item; it is not sent to the service agent and is used
        /// only when the item is recorded offline.
        /// </summary>
        protected long? scannedItemId;

        public void Initialize(long orderId,
            string barcode,
            BarcodeEntryMethod entryMethod,
            int quantity,
            System.Action<ActionHandlerOutcome> warningCallback,
            long? scannedItemId = null)
        {
            this.orderId = orderId;
            this.barcode = barcode;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
            this.warningCallback = warningCallback;
            this.scannedItemId = scannedItemId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IAddScannedItemServiceAgent serviceAgent = SmartResolver.GetInstance<IAddScannedItemServiceAgent>();
            serviceAgent.Initialize(orderId, barcode, entryMethod, quantity, this.successCallback);
            await ExecuteAsync(serviceAgent);
            // outcome is read only after the await, so it holds the value last assigned by the
            // callbacks below.
            return outcome;
        }

        ///OVERRIDE///
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            // The outcome is set only after the new order is stored, so a caller seeing Success
            // can read that order from the lifecycle manager.
            generateOutcome();
        }

        private void generateOutcome() {
            this.outcome = ActionHandlerOutcome.Success;
        }

        /// networkCallback helpers ///
        protected override void handleNetworkException(SmartException smartException) {
            // A network failure is not reported as an error: the item is kept locally and the
            // outcome becomes Offline.
            handleOfflineRequest();
        }

        private void handleOfflineRequest() {
            // The offline item is handled before the outcome is set, and Offline is set whether or
            // not handleOfflineItem added anything.
            this.handleOfflineItem();

            this.outcome = ActionHandlerOutcome.Offline;
        }

        /// <summary>
        /// Virtual, so a subclass can change how an item is kept while offline; the entry action
        /// passed here is BarcodeEntryAction.SCANNED whatever entryMethod was given.
        /// </summary>
        protected virtual void handleOfflineItem()
        {
           
            var offlineHandler = new OfflineItemHandler();

            var scannedItem = offlineHandler.generateOfflineScannedItem(this.barcode, this.quantity,
                BarcodeEntryAction.SCANNED);

            // Only an item whose generated scannedBarcode is non-empty is added to the active
            // order and followed by the list cleanup call.
            if (scannedItem.scannedBarcode != "")
            {
                offlineHandler.addOrUpdateOfflineItemInActiveOrder(scannedItem, this.quantity, this.scannedItemId);
                offlineHandler.removeItemFromActiveOrderListIfNeccessary();
            }
        }

        /// errorCallback helpers ///
        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == SmartException.DepartmentNotFoundExceptionCode)
            {
                // The alert is given the scanned barcode, and base.ReportError is skipped for this
                // code.
                SmartPopup.Instance.Alert(smartException, barcode: this.barcode);
            } else if (smartException.code == SmartException.ItemOverweightExceptionCode)
            {
                // Overweight items set a dedicated outcome and are not passed to base.ReportError.
                outcome = ActionHandlerOutcome.ItemOverweight;
            } else
            {
                base.ReportError(smartException);
            }
		}
		
        /// warningCallback helpers ///
        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is LinkedItemSmartWarning) {
                // A linked-item warning fills the linked-item model with its items, message and
                // description, then returns before the base warning handling runs.
                var linkedItemModel = SmartResolver.GetInstance<ILinkedItemModelInspector>();
                var linkedWarning = (LinkedItemSmartWarning)smartWarning;
                linkedItemModel.Items = linkedWarning.items;
                linkedItemModel.Title = linkedWarning.message;
                linkedItemModel.Subtitle = linkedWarning.description;
                outcome = ActionHandlerOutcome.LinkedItemWarning;
                return;
            }
            base.ReportWarning(smartWarning);
        }
    }
}

/*
 * Removes an item from the active order through the delete-department-item service agent and
 * reports the result as an ActionHandlerOutcome. Initialize stores the order id, the item and the
 * entry method, and must run before ExecuteAsync. On success the returned order replaces the one
 * held by the transaction lifecycle manager and the outcome becomes Success. Other replies are
 * left to the ChangeOrderActionHandler base.
 */
using System.Threading.Tasks;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class DeleteDepartmentItemActionHandler : ChangeOrderActionHandler, IDeleteDepartmentItemActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="scannedItem">Item that needs to be deleted.</param>
        /// <param name="barcodeEntryMethod">Method used to delete the item (x-button, or delete-button)</param>
        /// <param name="warningCallback">Warning callback.</param>
        private long orderId;
        private ScannedItem scannedItem;
        private BarcodeEntryMethod barcodeEntryMethod;


        public void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, System.Action<ActionHandlerOutcome> warningCallback)
        {
            this.orderId = orderId;
            this.scannedItem = scannedItem;
            this.barcodeEntryMethod = entryMethod;
            this.warningCallback = warningCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IDeleteDepartmentItemServiceAgent serviceAgent = SmartResolver.GetInstance<IDeleteDepartmentItemServiceAgent>();
            // The whole ScannedItem is passed on, not just its id, together with the entry method
            // used for the deletion.
            serviceAgent.Initialize(orderId, scannedItem, barcodeEntryMethod, this.successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        ///OVERRIDE///
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            // The outcome is set only after the new order is stored.
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

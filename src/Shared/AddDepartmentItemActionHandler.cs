using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Adds a department-priced item (a department plus a typed price) to the active order.
	/// </summary>
	public class AddDepartmentItemActionHandler : ChangeOrderActionHandler, IAddDepartmentItemActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="department">Department category from the "Categoria" dropdown input.</param>
        /// <param name="price">Price entered from the keyboard.</param>
        /// <param name="entryMethod">Method used to add the item (Create.QUICK_BARCODE, or Create.MANUAL_BARCODE).</param>
        /// <param name="warningCallback">Warning callback.</param>
        private long orderId;
        private long departmentId;
        private double price;
        private BarcodeEntryMethod entryMethod;
        private SmartBarcode smartBarcode;

        /// <summary>
        /// Only the department id is kept, so department must not be null. smartBarcode is optional
        /// and passed through unchanged.
        /// </summary>
        public void Initialize(long orderId, Department department, double price, BarcodeEntryMethod entryMethod, System.Action<ActionHandlerOutcome> warningCallback, SmartBarcode smartBarcode = null)
        {
            this.orderId = orderId;
            this.departmentId = department.id;
            this.price = price;
            this.entryMethod = entryMethod;
            this.smartBarcode = smartBarcode;
            this.warningCallback = warningCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IAddDepartmentItemServiceAgent serviceAgent = SmartResolver.GetInstance<IAddDepartmentItemServiceAgent>();
            // The service agent reports results through successCallback, which sets the outcome
            // that ExecuteAsync returns.
            serviceAgent.Initialize(orderId, departmentId, price, entryMethod, this.successCallback, this.smartBarcode);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        ///OVERRIDE///
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            // The returned order replaces the active one, as in the delete and scan handlers.
            base.successCallback(order, shopper);
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

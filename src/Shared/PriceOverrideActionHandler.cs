/*
 * Overrides the price of one scanned item in an order through the price-override service agent. It
 * derives from ActionHandlerBase rather than ChangeOrderActionHandler, so on success its own
 * callback puts both the returned order and the shopper into the transaction lifecycle manager
 * before setting Success.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class PriceOverrideActionHandler : ActionHandlerBase, IPriceOverrideActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="scannedItem">Item of the wich the price is wanted to be changed.</param>
        /// <param name="newPrice">New price to override the item to.</param>

        private long orderId;
        private ScannedItem scannedItem;
		private double newPrice;

        public void Initialize(long orderId, ScannedItem scannedItem, double newPrice){
            this.orderId = orderId;
            this.scannedItem = scannedItem;
            this.newPrice = newPrice;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IPriceOverrideServiceAgent serviceAgent = SmartResolver.GetInstance<IPriceOverrideServiceAgent>();
            // newPrice is passed as given; no range check happens here, so a zero or negative
            // value reaches the agent unchanged.
            serviceAgent.Initialize(orderId, scannedItem, newPrice, this.callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder order, Shopper shopper)
        {
            var TLM = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            TLM.SetSmartOrder(order);
            TLM.SetShopper(shopper);
            // The outcome is set only after both the order and the shopper are stored.
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

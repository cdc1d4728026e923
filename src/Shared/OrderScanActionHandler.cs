/*
 * Looks up an order by scanned barcode and device id through a service agent. On success it stores
 * both the returned order and the shopper in the transaction lifecycle manager and sets the
 * outcome to Success.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderScanActionHandler : ActionHandlerBase, IOrderScanActionHandler
    {
        private string barcode;
        private long deviceId;

        public void Initialize(string barcode, long deviceId)
        {
            this.barcode = barcode;
            this.deviceId = deviceId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IOrderScanServiceAgent>();
            serviceAgent.Initialize(barcode, deviceId, successCallback);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        private void successCallback(SmartOrder order, Shopper shopper)
        {
            ITransactionLifecycleManager tm = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            // The order and the shopper are set one after the other on the same transaction
            // manager instance.
            tm.SetSmartOrder(order);
            tm.SetShopper(shopper);
            outcome = ActionHandlerOutcome.Success;
        }
    }
}

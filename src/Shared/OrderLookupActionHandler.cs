/*
 * Looks up an order by an optional order id and/or device id. The agent callback stores the
 * returned order and shopper in the transaction lifecycle manager and refreshes the currency info.
 * It then sets the outcome to OrderLookupComplete, or to OrderLookupNoOrder when the order is
 * null. A service-not-found error becomes the ServiceNotFound outcome and shows no popup.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderLookupActionHandler : ActionHandlerBase, IOrderLookupActionHandler
    {
        private long? orderId;
        private long? deviceId;

        public void Initialize(long? orderId = null, long? deviceId = null)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IOrderLookupServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderLookupServiceAgent>();
            serviceAgent.Initialize(orderId, deviceId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder order, Shopper shopper)
        {
            ITransactionLifecycleManager txManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            txManager.SetSmartOrder(order);
            txManager.SetShopper(shopper);
            Shared.MivaLin.Views.Converters.SmartCurrency.updateInfo();
            generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        { 
            if (order == null)
            {
                outcome = ActionHandlerOutcome.OrderLookupNoOrder;
            }
            else
            {
                outcome = ActionHandlerOutcome.OrderLookupComplete;
            }
        }

        /// <summary>
        /// Intercepts ServiceNotFound before the base alert so the caller can react to the outcome;
        /// other codes get the base handling, including the canceled check.
        /// </summary>
        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == SmartException.ServiceNotFoundExceptopnCode)
            {
                ReportServiceNotFound();
                return;
            }
            base.ReportError(smartException);
        }
    }
}

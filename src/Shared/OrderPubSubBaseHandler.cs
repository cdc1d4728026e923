/*
 * Base for order push messages that updates the current order only when the message targets both
 * this order and this device.
 */
namespace Shared
{
    public abstract class OrderPubSubBaseHandler : PubSubHandlerBase<PushOrderPubSubClientRequest>
    {
        /// <summary>
        /// The base call runs first because initialize reads the request fields that come from it.
        /// </summary>
        public override void handle(byte[] messageBody)
        {
            base.handle(messageBody);
            initialize();
        }

        void initialize()
        {
            var deviceId = request.deviceId;
            var orderId = request.orderId;
            var status = request.status;
            var totalPrice = request.totalPrice;
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // Messages are ignored when there is no current order, the order id differs, this
            // device has no id, or the device id differs.
            if (smartOrder == null || smartOrder.id != orderId || !DeviceUtils.hasDevice() || DeviceUtils.getId() != deviceId)    
            {
                return;
            }
            // Price and status are updated before navigate, so the next screen sees the new
            // values.
            smartOrder.totalPrice = totalPrice;
            smartOrder.status = status;
            navigate();
        }

        public abstract void navigate();
    }
}

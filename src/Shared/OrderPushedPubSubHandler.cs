/*
 * Handles a push-order pub-sub message. The base class deserializes the JSON body into request,
 * and navigate then copies the pushed total price and status onto the current smart order. The
 * update happens only when the message names both the current order and this device's id. For
 * non-admin users, payment-option handling is triggered afterwards.
 */
namespace Shared
{
    public class OrderPushedPubSubHandler : PubSubHandlerBase<PushOrderPubSubClientRequest>
    {
        public override void handle(byte[] messageBody)
        {
            // Must run first: it fills request, which navigate reads.
            base.handle(messageBody);
            this.navigate();
        }

        private void navigate()
        {
            long deviceId = this.request.deviceId;
            long orderId = this.request.orderId;
            OrderStatus orderStatus = this.request.status;
            double totalPrice = this.request.totalPrice;

            SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

            // Drops the message when there is no current order or device, or when the order id or
            // device id differs. Other devices' and other orders' pushes are ignored.
            if (smartOrder == null || smartOrder.id != orderId
                || !DeviceUtils.hasDevice() || DeviceUtils.getId() != deviceId)
            {
                return;
            }

            // Changes the shared order object in place, so anything else holding this SmartOrder
            // sees the new total and status.
            smartOrder.totalPrice = totalPrice;
            smartOrder.status = orderStatus;

            // Admin users get only the order update; everyone else goes on to payment-option
            // handling.
            if (!SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin())
            {
                SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
            }
        }
    }
}

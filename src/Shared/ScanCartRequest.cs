/*
 * Request built from a scanned cart barcode.
 */
namespace Shared
{
    public class ScanCartRequest
    {
        public long? orderId;

        public long deviceId;

        public string cartBarcode;

        public ScanCartAction action;

        public ScanCartRequest(string cartBarcode, ScanCartAction action)
        {
            // orderId is null when there is no current order, and deviceId becomes 0 when no
            // device id is available.
            orderId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder()?.id;
            deviceId = DeviceUtils.getId().GetValueOrDefault();
            this.cartBarcode = cartBarcode;
            this.action = action;
        }

        public ScanCartRequest(string cartBarcode)
        {
            // Sets only the barcode, so orderId stays null, deviceId 0 and action its default
            // value.
            this.cartBarcode = cartBarcode;
        }
    }
}

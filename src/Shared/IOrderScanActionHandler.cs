/*
 * Action handler contract configured with a barcode string and a device id.
 */
namespace Shared {
    public interface IOrderScanActionHandler : IActionHandlerBase {
        void Initialize(string barcode, long deviceId);
    }
}

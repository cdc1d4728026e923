/*
 * Request pairing a barcode with a numeric deviceId; both are get-only and fixed at construction.
 */
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class OrderScanRequest
    {
        public string barcode { get; }
        public long deviceId { get; }

        public OrderScanRequest(string barcode, long deviceId)
        {
            this.barcode = barcode;
            this.deviceId = deviceId;
        }
    }
}

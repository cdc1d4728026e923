/*
 * Request for validating an order: order id, scanned barcode, cart number, and a revalidate flag.
 * The flag defaults to false, but the only constructor sets it.
 */
namespace Shared
{
    public class OrderValidateRequest
	{
		public long orderId { get; set; }
		public string scannedBarcode { get; set; }
		public int cartNumber { get; set; }
        public bool reValidate = false;

        public OrderValidateRequest(long orderId, string scannedBarcode, int cartNumber, bool reValidate)
		{
			this.orderId = orderId;
			this.scannedBarcode = scannedBarcode;
			this.cartNumber = cartNumber;
            this.reValidate = reValidate; 
        }
	}
}

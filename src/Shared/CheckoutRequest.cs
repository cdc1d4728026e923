/*
 * Checkout request for the current order. The implicit base constructor reads the order id from
 * the active order.
 */
namespace Shared
{
    public class CheckoutRequest : BaseOrderRequest
    {
        public string scannedBarcode;

        public int cartNumber;

        public CheckoutRequest(string scannedBarcode, int cartNumber)
        {
            this.scannedBarcode = scannedBarcode;
            this.cartNumber = cartNumber;
        }
    }
}

/*
 * Request that validates an order for a user, carrying a verification code, a store code, a cart
 * code and a list of item lines.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
    public class SdkValidateOrderRequest
    {
        public string userUuid { get; set; }
        public string checkoutVerificationCode { get; set; }
        public string storeCode { get; set; }
        public string cartCode { get; set; }
        public List<ItemDetails> itemDetails { get; set; }

        public SdkValidateOrderRequest(string userUuid, string checkoutVerificationCode, string storeCode, string cartCode)
        {
            this.userUuid = userUuid;
            this.checkoutVerificationCode = checkoutVerificationCode;
            this.storeCode = storeCode;
            this.cartCode = cartCode;
            // The constructor fills itemDetails with one preset line of quantity 3, so assign the
            // property to send other lines.
            this.itemDetails = new List<ItemDetails> {
                new ItemDetails { barcode = "08680990425193", quantity = 3 }
            };
        }
    }

    /// <summary>
    /// One item line, holding a barcode and its quantity.
    /// </summary>
    public class ItemDetails
    {
        public string barcode { get; set; }
        public int quantity { get; set; }
    }
}

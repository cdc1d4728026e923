/*
 * Data holder pairing a customer id, a scanned customer id and shopper data.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class CustomerCardContract
    {
        public string customerId { get; set; }

        public string scannedCustomerId { get; set; }

        public ShopperContract shopper { get; set; }
    }
}

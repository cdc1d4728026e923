/*
 * Sends scanned items for an explicit order id, using the base constructor that skips the
 * current-order lookup.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderSyncRequest : BaseOrderRequest
    {
        public List<SimpleScannedItemContract> scannedItems;

        public OrderSyncRequest(long orderId, List<SimpleScannedItemContract> scannedItems)
            : base(orderId)
        {
            this.scannedItems = scannedItems;
        }
    }
}

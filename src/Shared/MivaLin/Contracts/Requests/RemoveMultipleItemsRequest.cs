/*
 * Request to remove several scanned items from one order, or all of them through removeAll; the
 * order id is passed on to BaseOrderRequest.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.MivaLin.Contracts.Requests
{
    public class RemoveMultipleItemsRequest : BaseOrderRequest
    {
        public bool removeAll;
        public List<RemoveItemRequest> scannedItemTypes { get; set; }
        public RemoveMultipleItemsRequest(long orderId, List<RemoveItemRequest> scannedItemTypes,  bool removeAll) : base(orderId)
        {
            this.scannedItemTypes = scannedItemTypes;
            this.removeAll = removeAll;
        }
    }  
}

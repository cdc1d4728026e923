/*
 * Order request that carries the order id plus the splittable item details; itemDetails cannot be
 * changed after construction.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared
{
    public class PostOrderRequest : BaseOrderRequest
    {
        public PostOrderRequest(long orderId, List<SplitableScannedItemContract> itemDetails)
        {
            this.itemDetails = itemDetails;
            this.orderId = orderId;
        }

        public List<SplitableScannedItemContract> itemDetails { get; }
    }
}

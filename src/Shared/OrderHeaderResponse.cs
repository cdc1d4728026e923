/*
 * Response body for an order header fetch: the base response fields plus the list of order header
 * contracts.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderHeaderResponse : BaseResponse
    {
        public List<OrderHeaderTypeContract> orders { get; set; }

	}
}

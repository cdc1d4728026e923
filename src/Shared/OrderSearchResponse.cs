/*
 * Order search response carrying the found orders and a total count.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderSearchResponse : BaseResponse
    {
        public List<SmartOrderContract> orders { get; set; }
        /// <summary>
        /// Private, so the total is set only through the constructor.
        /// </summary>
        int total { get; set; }

        public OrderSearchResponse(List<SmartOrderContract> orders, int total) 
        {
            this.orders = orders;
            this.total = total;
        }
    }
}

/*
 * Service agent contract with two Initialize overloads. One takes an optional store id and a cart
 * barcode, the other an order id. Both report a list of OrderHeaderType to the callback.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IOrderListServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64? storeId,String cartBarcode, Action<List<OrderHeaderType>> callbackAction);
        void Initialize(long orderId, Action<List<OrderHeaderType>> callbackAction);
    }
}

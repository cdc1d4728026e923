/*
 * Service agent contract: Initialize takes an order id and the list of scanned items, and its
 * callback receives the resulting SmartOrder and its Shopper.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IOrderSyncServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, List<ScannedItem> scannedItems, Action<SmartOrder, Shopper> callbackAction);

    }
}

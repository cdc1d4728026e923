/*
 * Service agent contract: Initialize takes an order id, a scanned item and its new price, and its
 * callback receives the updated SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IPriceOverrideServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, ScannedItem scannedItem, double newPrice, Action<SmartOrder, Shopper> callbackAction);

    }
}

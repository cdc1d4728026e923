/*
 * Service agent contract: initialize takes an order id, and its callback receives the SmartOrder
 * and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IReleaseOrderServiceAgent : IServiceAgentBase
    {
        void initialize(Int64 orderId, Action<SmartOrder, Shopper> callbackAction);

    }
}

/*
 * Service agent contract: Initialize takes optional order and device ids, and its callback
 * receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IOrderLookupServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64? orderId, Int64? deviceId, Action<SmartOrder, Shopper> callbackAction);
    }
}

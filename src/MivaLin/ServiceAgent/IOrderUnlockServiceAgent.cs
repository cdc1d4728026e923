/*
 * Service agent contract: Initialize takes an order id and an optional user id, and its callback
 * receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IOrderUnlockServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, Int64? userId, Action<SmartOrder, Shopper> successCallback);
    }
}

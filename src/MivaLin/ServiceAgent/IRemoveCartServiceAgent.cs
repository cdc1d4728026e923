/*
 * Service agent contract: Initialize takes order and cart ids and a removeAll flag, and its
 * callback receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveCartServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId,Int64 cartId,bool removeAll, Action<SmartOrder, Shopper> callbackAction);
    }
}

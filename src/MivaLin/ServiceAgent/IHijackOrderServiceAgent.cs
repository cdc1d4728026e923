/*
 * Service agent contract: Initialize takes user and order ids, and its success callback receives
 * the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IHijackOrderServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 userId, Int64 orderId, Action<SmartOrder, Shopper> successCallback);
    }
}

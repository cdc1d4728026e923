/*
 * Service agent contract: Initialize takes order and operator ids and a ReasonType, and its
 * callback receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IValidationOverrideOrderServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, Int64 operatorUserId, ReasonType reason, Action<SmartOrder, Shopper> callback);
    }
}

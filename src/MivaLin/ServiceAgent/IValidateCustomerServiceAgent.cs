/*
 * Service agent contract: Initialize takes a customer id, a device id and an existing card
 * contract string, and its success callback receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IValidateCustomerServiceAgent : IServiceAgentBase
    {
        void Initialize(String customerId, Int64 deviceId, string existingCustomerCardContract, Action<SmartOrder, Shopper> successCallbackAction);
    }
}

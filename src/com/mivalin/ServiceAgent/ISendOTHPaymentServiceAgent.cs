/*
 * Service agent contract in a separate namespace: Initialize takes an array of ids, and its
 * callback receives a bool result.
 */
using MivaLin.ServiceAgent;
using System;

namespace com.mivaLin.ServiceAgent
{
    public interface ISendOTHPaymentServiceAgent : IServiceAgentBase
    {
        void Initialize(long[] ids, Action<bool> callbackAction);
    }
}

/*
 * Service agent contract: Initialize takes a uuid plus wave, store and cart codes, and its
 * callback receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{

    public interface ISdkOrderValidateServiceAgnet : IServiceAgentBase
    {
        void Initialize(String uuid, String waveBarcode, String storeCode, String cartBarcode, Action<SmartOrder, Shopper> callbackAction);

    }
}

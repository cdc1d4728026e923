/*
 * Service agent contract: Initialize takes a barcode string and a device id, and its callback
 * receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IOrderScanServiceAgent : IServiceAgentBase
    {
        void Initialize(string barcode, Int64 deviceId, Action<SmartOrder, Shopper> callbackAction);
    }
}

/*
 * Service agent contract: Initialize takes an order id, a wave barcode, a cart number and a
 * reValidate flag, and its callback receives the SmartOrder and its Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{

    public interface IOrderValidateServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, String waveBarcode, Int32 cartNumber, bool reValidate, Action<SmartOrder, Shopper> callbackAction);

    }
}

/*
 * Service agent contract: Initialize takes an order id, a list of BarcodeParameters and a
 * removeAll flag. Its callback receives the resulting SmartOrder and its Shopper.
 */
using Shared;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveMultipleItemsServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, List<BarcodeParameters> barcodeParameters, bool removeAll, Action<SmartOrder, Shopper> callbackAction);
    }
}

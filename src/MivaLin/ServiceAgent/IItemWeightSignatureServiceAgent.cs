/*
 * Service agent contract: Initialize takes a barcode and an optional store id and returns weight
 * signature headers to a callback. The optional entry method comes last, after the callback.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IItemWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(String barcode, Int64? storeId, Action<List<ItemWeightSignatureHeader>> callbackAction, BarcodeEntryAction? entryMethod);
    }
}

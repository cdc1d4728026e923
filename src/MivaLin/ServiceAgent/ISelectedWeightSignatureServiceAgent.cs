/*
 * Service agent contract: Initialize takes sampler, barcode, item and optional store identifiers,
 * and its callback receives a SampleItemWeightSignature.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface ISelectedWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 samplerId,String barcode,String itemId,Int64? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}

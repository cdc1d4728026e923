/*
 * Service agent contract: Initialize takes the samples to remove with sampler, item, barcode and
 * optional store identifiers. Its callback receives the resulting SampleItemWeightSignature.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveWeightSignaturesServiceAgent : IServiceAgentBase
    {
        void Initialize(List<Shared.Sample> samples, Int64 samplerId, String itemId, String barcode, Int64? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}

/*
 * Initialize carries a weight, sampler id, item id and barcode with a nullable store id, and hands
 * a SampleItemWeightSignature to callbackAction.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAddWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(double weight, long samplerId, string itemId, string barcode, long? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}

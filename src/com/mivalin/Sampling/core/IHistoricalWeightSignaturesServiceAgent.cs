/*
 * Service-agent contract set up with an operator id and an optional store id, whose callback
 * receives a list of ItemWeightSignatureHeader values.
 */
using Shared;
using MivaLin.ServiceAgent;
using System;
using System.Collections.Generic;

namespace com.mivalin.Sampling.core {
    public interface IHistoricalWeightSignaturesServiceAgent : IServiceAgentBase
    {
        void Initialize(long operatorId, long? storeId, Action<List<ItemWeightSignatureHeader>> callback);
    }
}

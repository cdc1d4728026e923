/*
 * Action-handler contract set up with a list of samples together with a sampler id, item id,
 * barcode and optional store id.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.Sampling.core {
    public interface IRemoveWeightSignaturesActionHandler : IActionHandlerBase
    {
        void Initialize(List<Sample> samples, long samplerId, String itemId, String barcode, long? storeId);
    }
}

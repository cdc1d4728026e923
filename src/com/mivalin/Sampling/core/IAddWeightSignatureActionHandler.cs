/*
 * Action-handler contract set up with a weight, sampler id, barcode, optional store id and
 * optional item id.
 */
using Shared;
using System;

namespace com.mivalin.Sampling.core {
    public interface IAddWeightSignatureActionHandler : IActionHandlerBase
    {
        void Initialize(double weight, long samplerId, String barcode, long? storeId, String itemId = null);
    }
}

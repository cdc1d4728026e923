/*
 * Action handler contract set up from a sampler id, barcode, optional store id and optional item
 * id.
 */
using Shared;


namespace com.mivalin.Sampling.core
{
    public interface ISelectedWeightSignatureActionHandler : IActionHandlerBase
    {
        void Initialize(long samplerId, string barcode, long? storeId, string itemId = null);
    }
}

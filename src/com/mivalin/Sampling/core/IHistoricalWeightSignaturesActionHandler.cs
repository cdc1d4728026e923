/*
 * Action-handler contract set up with an operator id, an optional store id and a flag to skip
 * error handling.
 */
using Shared;

namespace com.mivalin.Sampling.core {
    public interface IHistoricalWeightSignaturesActionHandler : IActionHandlerBase
    {
        void initialize(long operatorId, long? storeId, bool skipErrorHandling = false);
    }
}

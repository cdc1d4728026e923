/*
 * Action-handler contract set up with a barcode, an optional store id and an optional barcode
 * entry action.
 */
using Shared;
using System;

namespace com.mivalin.Sampling.core {
    public interface IItemWeightSignatureActionHandler : IActionHandlerBase
    {
        void Initialize(String barcode, long? storeId, BarcodeEntryAction? entryMethod);
    }
}

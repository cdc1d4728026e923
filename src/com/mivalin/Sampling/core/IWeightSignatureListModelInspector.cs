/*
 * Contract for the state behind a list of weight signature headers, with separate scanned and
 * chosen headers, a scanned cart and a barcode string.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.Sampling.core
{
    public interface IWeightSignatureListModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<ItemWeightSignatureHeader> weightSignatures { get; set; }
        ItemWeightSignatureHeader scannedItemWeightSignature { get; set; }
        ItemWeightSignatureHeader chosenItemWeightSignature { get; set; }
        Cart scannedCart { get; set; }
        string unattachedSampleBarcode { get; set; }

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void SyncWeightSignaturesWithSamples();
    }
}

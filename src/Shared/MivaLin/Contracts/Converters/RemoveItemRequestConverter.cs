/*
 * Builds RemoveItemRequest objects from barcode parameters, one for each entry.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class RemoveItemRequestConverter
    {
        /// <summary>
        /// Every result is added with no null filtering, and the list must not be null.
        /// </summary>
        public List<RemoveItemRequest> Convert(List<BarcodeParameters> removeItems)
        {
            var removeItemRequests = new List<RemoveItemRequest>();
            foreach (var item in removeItems)
            {
                var convertedContract = Convert(item);
                removeItemRequests.Add(convertedContract);
            }

            return removeItemRequests;
        }

        public RemoveItemRequest Convert(BarcodeParameters barcodeParameters)
        {
            // The first argument is always 0, and the barcode's Data supplies the code. A new
            // BarcodeEntryMethodConverter is created on each call. Both barcodeParameters and its
            // barcode must be non-null.
            return new RemoveItemRequest(0, barcodeParameters.barcode.Data, barcodeParameters.quantity, new BarcodeEntryMethodConverter().Convert(barcodeParameters.entryMethod), barcodeParameters.scannedItemId);
        }


    }
}

/*
 * Maps each scanning error, in order, to a ScannedItemContract whose quantity is the error's
 * occurrence count and whose item text comes from the error.
 */
using Shared.MivaLin.Contracts.Model;
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model
{
    public class ScanningErrorItemsToScannedItemsConverter
    {
        /// <summary>
        /// A null list throws when the foreach starts.
        /// </summary>
        public List<ScannedItemContract> Convert(List<ProductScanningError> scanningErrorItems){
            var scannedItems = new List<ScannedItemContract>();
            foreach(var scanningErrorItem in scanningErrorItems){
                // With no description, the scanned barcode serves as both the description and the
                // name.
                var desc = scanningErrorItem.description != null ? scanningErrorItem.description : scanningErrorItem.scannedBarcode;
               
                // The TryParse result is ignored, so a null or non-numeric itemId such as "abc"
                // leaves the id at 0, while "42" gives 42.
                long.TryParse(scanningErrorItem.itemId, out long itemId);

                var scannedItem = new ScannedItemContract()
                {
                    id = itemId,
                    quantity = scanningErrorItem.numOccurrences,
                    item = new ItemContract()
                    {
                        description = desc,
                        barcode = scanningErrorItem.scannedBarcode,
                        name = desc
                    },
                    scannedBarcode = scanningErrorItem.scannedBarcode,
                };
                scannedItems.Add(scannedItem);
            }
            return scannedItems;
        }
    }
}

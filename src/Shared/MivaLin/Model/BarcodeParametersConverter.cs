/*
 * Turns scanned items and item error records into BarcodeParameters. Each list overload maps its
 * elements in order through the matching single-item overload, so the output has the same length
 * and order as the input. Every result gets a new SmartBarcode typed Code128 and a
 * BarcodeEntryMethod built with the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Model
{
    public  class BarcodeParametersConverter
    {
        /// <summary>
        /// A null list throws when the foreach starts, and an empty list yields an empty result.
        /// </summary>
        public List<BarcodeParameters> Convert(List<ScannedItem> scannedItems)
        {
            List<BarcodeParameters> barcodeParameters = new List<BarcodeParameters>();
            foreach (var scannedItem in scannedItems)
            {
                var barcodeParameter = Convert(scannedItem);

                barcodeParameters.Add(barcodeParameter);
            }

            return barcodeParameters;
        }

        public BarcodeParameters Convert (ScannedItem scannedItem)
        {
            var scannedBarcode = new SmartBarcode();

            scannedBarcode.Data = scannedItem.scannedBarcode;
            // The type is set to Code128 whatever text the scanned barcode holds.
            scannedBarcode.BarcodeType = BarcodeType.Code128;

            // Quantity and scannedItemId are copied from the scanned item, so a scanned item with
            // quantity 2 and id 15 yields quantity 2 and scannedItemId 15.
            var barcodeParameter = new BarcodeParameters(barcode: scannedBarcode, entryMethod: 
                                                         new BarcodeEntryMethod(), quantity: scannedItem.quantity, 
                                                         scannedItemId: scannedItem.id);
            return barcodeParameter;
        }

        public List<BarcodeParameters> Convert(List<ItemErrorDto> scannedItems)
        {
            List<BarcodeParameters> barcodeParameters = new List<BarcodeParameters>();
            foreach (var scannedItem in scannedItems)
            {
                var barcodeParameter = Convert(scannedItem);

                barcodeParameters.Add(barcodeParameter);
            }

            return barcodeParameters;
        }

        public BarcodeParameters Convert(ItemErrorDto scannedItem)
        {
            var scannedBarcode = new SmartBarcode();

            scannedBarcode.Data = scannedItem.barcode;
            scannedBarcode.BarcodeType = BarcodeType.Code128;

            // Error records supply only a barcode here, so each one maps to a single unit with no
            // scannedItemId.
            var barcodeParameter = new BarcodeParameters(barcode: scannedBarcode,
                                                         entryMethod: new BarcodeEntryMethod(),
                                                         quantity: 1,
                                                         scannedItemId: null);
            return barcodeParameter;
        }
    }
}

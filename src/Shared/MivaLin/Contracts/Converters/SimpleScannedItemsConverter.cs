/*
 * Works in the model-to-contract direction, reducing ScannedItem models to
 * SimpleScannedItemContract. Only barcode, quantity, a simplified item, the entry method and the
 * item type are carried. Its three sub-converters are created once in the constructor and reused.
 * A null list gives null and null entries are skipped.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SimpleScannedItemsConverter
    {
        private SimpleItemConverter itemsConverter;
        private BarcodeEntryMethodConverter entryMethodConverter;
        private ScannedItemTypeConverter scannedItemTypeConverter;

        public SimpleScannedItemsConverter()
        {
            itemsConverter = new SimpleItemConverter();
            entryMethodConverter = new BarcodeEntryMethodConverter();
            scannedItemTypeConverter = new ScannedItemTypeConverter();
        }

        public List<SimpleScannedItemContract> Convert(List<ScannedItem> scannedItems)
        {
            if(scannedItems == null)
            {
                return null;
            }

            List<SimpleScannedItemContract> contracts = new List<SimpleScannedItemContract>();

            foreach(ScannedItem scannedItem in scannedItems)
            {
                SimpleScannedItemContract contract = Convert(scannedItem);
                if(contract != null)
                {
                    contracts.Add(contract);
                }
            }

            return contracts;
        }

        public SimpleScannedItemContract Convert(ScannedItem scannedItem)
        {
            if(scannedItem == null)
            {
                return null;
            }

            // The nested item goes through SimpleItemConverter, so a null item stays null. Price,
            // promotion and deposit data are not carried into this contract.
            return new SimpleScannedItemContract(scannedItem.scannedBarcode,
                                                scannedItem.quantity,
                                                itemsConverter.Convert(scannedItem.item),
                                                entryMethodConverter.Convert(scannedItem.entryMethod),
                                                scannedItemTypeConverter.Convert(scannedItem.type));
        }
    }
}

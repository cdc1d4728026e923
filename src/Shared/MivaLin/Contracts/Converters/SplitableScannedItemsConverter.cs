/*
 * Builds SplitableScannedItemContract objects from ScannedItem models. Each carries barcode and
 * quantity, plus the split quantity as a data extender when it is positive. The list overload maps
 * entries one to one and does not filter nulls.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SplitableScannedItemsConverter
    {
        public List<SplitableScannedItemContract> Convert(List<ScannedItem> scannedItems)
        {
            List<SplitableScannedItemContract> contracts = new List<SplitableScannedItemContract>();

            foreach (ScannedItem scannedItem in scannedItems)
            {
                SplitableScannedItemContract contract = Convert(scannedItem);
                contracts.Add(contract);
            }

            return contracts;
        }

        public SplitableScannedItemContract Convert(ScannedItem scannedItem)
        {
            List<AbstractDataExtendedTypeContract<SplitableScannedItemContract>> abstractDataExtendedTypes = null;
            // A split quantity of 3 gives a one-element extender list. A split quantity of 0 or
            // less leaves the list null rather than empty.
            if (scannedItem.splittedQuantity > 0)
            {
                abstractDataExtendedTypes = new List<AbstractDataExtendedTypeContract<SplitableScannedItemContract>>();
                SplittedQuantityDataExtenderTypeContract splittedQuantityDataExtenderTypeContract = new SplittedQuantityDataExtenderTypeContract(scannedItem.splittedQuantity);
                abstractDataExtendedTypes.Add(splittedQuantityDataExtenderTypeContract);
            }
            return new SplitableScannedItemContract(scannedItem.scannedBarcode, scannedItem.quantity, abstractDataExtendedTypes);
        }
    }
}

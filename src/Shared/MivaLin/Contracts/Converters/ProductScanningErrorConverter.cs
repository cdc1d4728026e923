/*
 * Copies item id, scanned barcode, description and occurrence count from a scanning error contract
 * into a new ProductScanningError.
 */
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ProductScanningErrorConverter
    {
        public ProductScanningError Convert(ProductScanningErrorContract productScanningErrorContract)
        {
            // Nothing checks for null first, so the contract must not be null; a null one throws
            // when its members are read.
            return new ProductScanningError()
            {
                itemId         = productScanningErrorContract.itemId,
                scannedBarcode = productScanningErrorContract.scannedBarcode,
                description    = productScanningErrorContract.description,
                numOccurrences = productScanningErrorContract.numOccurrences,
            };
        }
    }
}

/*
 * Describes one item's scanning error: the scanned barcode, a description and how often it
 * occurred.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class ProductScanningErrorContract
    {
        public string itemId { get; set; }
        public string scannedBarcode { get; set; }
        public string description { get; set; }
        public int numOccurrences { get; set; }
    }
}

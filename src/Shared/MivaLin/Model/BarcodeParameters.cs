/*
 * Bundle of a scanned barcode, its entry method, a quantity that defaults to 1 and an optional
 * scanned item id. Only the constructor sets these; BarcodeParametersConverter builds them from
 * scanned items and error records.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Model
{
    public class BarcodeParameters
    {
        public SmartBarcode barcode { get; private set; }
        public long? scannedItemId { get; private set; }
        public BarcodeEntryMethod entryMethod { get; private set; }
        public int quantity { get; private set; }

        public BarcodeParameters(SmartBarcode barcode, BarcodeEntryMethod entryMethod, int quantity = 1, long? scannedItemId = null)
        {
            this.barcode = barcode;
            this.scannedItemId = scannedItemId;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
        }
    }
}

/*
 * Holds a scanned barcode together with the entry action; both are set once in the constructor and
 * are read-only outside it.
 */
using com.mivalin.devices.api;

namespace Shared
{
    public class BarcodeEntryParameters
    {
        public SmartBarcode barcode { get; private set; }
        public BarcodeEntryAction action { get; private set; }

        public BarcodeEntryParameters(SmartBarcode barcode, BarcodeEntryAction action)
        {
            this.barcode = barcode;
            this.action = action;
        }
    }
}

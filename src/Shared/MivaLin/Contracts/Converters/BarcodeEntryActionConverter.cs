/*
 * Maps barcode entry actions between the contract enum and the domain enum, in both directions.
 * KEYED and SELECTED match by name. Every other value, SCANNED included, falls to SCANNED.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryActionConverter
    {
        public BarcodeEntryAction Convert(BarcodeEntryActionContract barcodeEntryActionContract)
        {
            switch (barcodeEntryActionContract)
            {
                case BarcodeEntryActionContract.KEYED:
                    return BarcodeEntryAction.KEYED;
                case BarcodeEntryActionContract.SELECTED:
                    return BarcodeEntryAction.SELECTED;
                // Any contract value other than KEYED or SELECTED becomes SCANNED, so an added
                // contract member would be read as a scan.
                default:
                    return BarcodeEntryAction.SCANNED;
            }
        }
        public BarcodeEntryActionContract Convert(BarcodeEntryAction barcodeEntryAction)
        {
            switch (barcodeEntryAction)
            {
                case BarcodeEntryAction.KEYED:
                    return BarcodeEntryActionContract.KEYED;
                case BarcodeEntryAction.SELECTED:
                    return BarcodeEntryActionContract.SELECTED;
                // The same fallback applies outbound: every domain value other than KEYED and
                // SELECTED is sent as SCANNED.
                default:
                    return BarcodeEntryActionContract.SCANNED;
            }
        }
    }
}

/*
 * Maps barcode entry reasons in both directions. RECOMMENDATION is the only value matched
 * explicitly.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryReasonConverter
    {
        public BarcodeEntryReason Convert(BarcodeEntryReasonContract barcodeEntryReasonContract)
        {
            if (barcodeEntryReasonContract == BarcodeEntryReasonContract.RECOMMENDATION)
            {
                return BarcodeEntryReason.RECOMMENDATION;
            }

            // Every value that is not RECOMMENDATION, including any added later, is reported as
            // ORDER.
            return BarcodeEntryReason.ORDER;
        }
        public BarcodeEntryReasonContract Convert(BarcodeEntryReason barcodeEntryReason)
        {
            if (barcodeEntryReason == BarcodeEntryReason.RECOMMENDATION)
            {
                return BarcodeEntryReasonContract.RECOMMENDATION;
            }

            return BarcodeEntryReasonContract.ORDER;
        }
    }
}

/*
 * Converts a barcode entry method, which is an action plus a reason, between its contract and
 * domain forms. Each half is delegated to the enum converter for that half. A null input returns
 * null in both directions.
 */
using System;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryMethodConverter
    {
        /// <summary>
        /// Both helpers are created in the constructor and only read afterwards, so one instance
        /// can serve any number of calls.
        /// </summary>
        private BarcodeEntryActionConverter entryActionConverter;
        private BarcodeEntryReasonConverter entryReasonConverter;

        public BarcodeEntryMethodConverter()
        {
            this.entryActionConverter = new BarcodeEntryActionConverter();
            this.entryReasonConverter = new BarcodeEntryReasonConverter();
        }

        public BarcodeEntryMethod Convert(BarcodeEntryMethodContract entryMethodContract)
        {
            if(entryMethodContract == null)
            {
                return null;
            }

            // The two halves are mapped separately. For example, an action outside KEYED/SELECTED
            // with reason RECOMMENDATION becomes SCANNED with RECOMMENDATION.
            var barcodeEntryMethod = new BarcodeEntryMethod
            (
                entryActionConverter.Convert(entryMethodContract.action),
                entryReasonConverter.Convert(entryMethodContract.reason)
            );

            return barcodeEntryMethod;
        }

        public BarcodeEntryMethodContract Convert(BarcodeEntryMethod entryMethod)
        {
            if (entryMethod == null)
            {
                return null;
            }

            var barcodeEntryMethodContract = new BarcodeEntryMethodContract
            (
                entryActionConverter.Convert(entryMethod.action),
                entryReasonConverter.Convert(entryMethod.reason)
            );

            return barcodeEntryMethodContract;
        }
    }
}

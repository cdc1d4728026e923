/*
 * Transaction model contract that adds get, set and clear for a scanned wave barcode string.
 */
using MvvmCross;
using System;

namespace Shared
{
    public interface ICustomerTransactionModelInspector : ITransactionModelInspectorBase
    {
        String GetScannedWaveBarcode();
        void SetScannedWaveBarcode(String barcode);
        void ClearScannedWaveBarcode();
    }
}

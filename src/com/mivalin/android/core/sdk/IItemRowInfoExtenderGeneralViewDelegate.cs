/*
 * Fills a general item info row through three Initilize overloads. One takes a ScannedItem, one a
 * LinkedItem warning from the manual barcode controls, and one an ItemWeightSignatureHeader. The
 * argument type chooses which overload runs.
 */
using com.mivalin.android.core.sdk.controls.manualBarcode;
using Shared;

namespace com.mivalin.android.core.sdk
{
   public  interface IItemRowInfoExtenderGeneralViewDelegate 
    {
        void Initilize(IItemInfoExtenderRow row, ScannedItem scannedItem);
        void Initilize(IItemInfoExtenderRow row, LinkedItem itemWarning);
        void Initilize(IItemInfoExtenderRow row, ItemWeightSignatureHeader weightSignature);
    }
}

/*
 * Android scanner manager that extends IScannerManager with setup over a list of barcode types and
 * a scan layout, and with a manual barcode entry button.
 */
using Android.Widget;
using com.mivalin.devices.api;
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public interface IAndroidScannerManager : IScannerManager
    {
        /// <summary>
        /// delayScanner is optional and defaults to false.
        /// </summary>
        void Initialize(List<BarcodeType> barcodeTypes, RelativeLayout scanLayout,bool delayScanner = false);

        /// <summary>
        /// Both trailing arguments default to null, so a caller can pass only the parent ViewGroup.
        /// </summary>
        void AddManualBarcodeButton(Android.Views.ViewGroup parent, DepartmentItemAction departmentItemActions = null,Action<bool> onDismissCompletion =null);
    }
}

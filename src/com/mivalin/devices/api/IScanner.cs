/*
 * Barcode scanner contract with Init, Start, Stop, Pause and Resume, symbology filtering through
 * SetTypes, and scan results raised through the OnScanned event.
 */
using System;
using System.Collections.Generic;

namespace com.mivalin.devices.api
{
    public interface IScanner
    {
        event EventHandler<SmartBarcode> OnScanned;
        EventHandler OnInitialize { get; set; }
        void Init();
        void SetTypes(List<BarcodeType> types);
        void Start();
        void Stop();
        void Resume();
        void Pause();
        bool shouldDelay();
        /// <summary>
        /// The view is typed as Object, so the platform view type is left to the implementation.
        /// </summary>
        Object GetScannerView();
        /// <summary>
        /// Raises OnScanned with the given barcode, so scans from other sources reach the same
        /// subscribers.
        /// </summary>
        void InvokeOnScannedEvent(SmartBarcode smartBarcode);

    }
}

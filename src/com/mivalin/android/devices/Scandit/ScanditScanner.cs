/*
 * Wraps a Scandit BarcodePicker behind the IScanner interface. Init creates the picker and
 * registers this object as its scan listener; Start, Stop, Pause, Resume and SetTypes then forward
 * to that picker. SetTypes builds a fresh ScanSettings from the requested BarcodeType list,
 * turning each type into a Scandit symbology id through GenerateBarcodeTypesDict. When the picker
 * reports a scan, DidScan takes the first newly recognized code, maps its symbology back with
 * generateBarcodeType, and raises OnScanned under a lock. Init must run before any method that
 * touches barcodePicker, because the field stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.devices.api;
using ScanditBarcodePicker.Android;
using ScanditBarcodePicker.Android.Recognition;
using Android.Runtime;
using Android.Content;
using Java.Util;
using Java.Util.Concurrent;
using Android.Graphics;

namespace com.mivalin.android.devices.Scandit
{
    public class ScanditScanner : Java.Lang.Object, com.mivalin.devices.api.IScanner, IOnScanListener
    {
        public event EventHandler<SmartBarcode> OnScanned;

        public EventHandler OnInitialize { get; set; }

        private BarcodePicker barcodePicker;

        /// <summary>
        /// ScanditLicense.AppKey is static, so every instance shares it and the most recently
        /// constructed scanner's license is the one in effect.
        /// </summary>
        public ScanditScanner(string license)
        {
            ScanditLicense.AppKey = license;
        }

        public void Init()
        {
            barcodePicker = new BarcodePicker(Android.App.Application.Context);
            barcodePicker.SetOnScanListener(this);

            barcodePicker.OverlayView.SetTorchEnabled(false);
            barcodePicker.OverlayView.SetViewfinderDimension(0.98f, 0.75f, 0.6f, 0.4f);
            barcodePicker.OverlayView.SetGuiStyle(2);

            // Raised only after the listener and overlay are configured, so handlers can use
            // GetScannerView right away; the event args are null.
            if (OnInitialize != null)
                OnInitialize(this, null);
        }

        public void Pause()
        {
            System.Console.WriteLine("IScanner: Pause");
            barcodePicker.PauseScanning();
            System.Console.WriteLine("IScanner: Pause Ended");
        }

        public bool shouldDelay()
        {
            return true;
        }

        public void Resume()
        {
            System.Console.WriteLine("IScanner: Resume");
            barcodePicker.ResumeScanning();
            System.Console.WriteLine("IScanner: Resume Ended");
        }

        public void Start()
        {
            System.Console.WriteLine("IScanner: Start");
            barcodePicker.StartScanning();
            System.Console.WriteLine("IScanner: Start Ended");
        }

        public void Stop()
        {
            System.Console.WriteLine("IScanner: Stop");
            barcodePicker.StopScanning();
            System.Console.WriteLine("IScanner: Stop Ended");
        }

        /// <summary>
        /// Returned as object so callers cast it to the platform view themselves; this is null if
        /// Init has not run yet.
        /// </summary>
        public object GetScannerView()
        {
            return barcodePicker;
        }

        public void SetTypes(List<BarcodeType> types)
        {
            // Every symbology in the dictionary is set explicitly, so any mapped type missing from
            // the list is switched off. A requested type with no dictionary entry is silently
            // ignored.
            Dictionary<BarcodeType, int> dict = GenerateBarcodeTypesDict();
            ScanSettings settings = ScanSettings.Create();

            foreach (BarcodeType type in dict.Keys.ToArray())
            {
                settings.SetSymbologyEnabled(dict[type], types.Contains(type));
            }

            if (types.Contains(BarcodeType.Code128))
            {
                // Indexes 4 through 47 hold their own value and indexes 0 to 3 stay zero, so the
                // array passed holds four zeros followed by 4..47.
                short[] activeCounts = new short[48];
                for (short i = 4; i < activeCounts.Length; i++)
                {
                    activeCounts[i] = i;
                }
                int barcodeCode = dict[BarcodeType.Code128];
                settings.GetSymbologySettings(barcodeCode).SetActiveSymbolCounts(activeCounts);
            }

            if (types.Contains(BarcodeType.ITF))
            {
                // Same pattern as for Code128, but filling starts at 10: ten zeros, then 10..47.
                short[] activeCounts = new short[48];
                for (short i = 10; i < activeCounts.Length; i++)
                {
                    activeCounts[i] = i;
                }
                int barcodeCode = dict[BarcodeType.ITF];
                settings.GetSymbologySettings(barcodeCode).SetActiveSymbolCounts(activeCounts);
            }

            // The rectangle is in relative coordinates from 0 to 1: the full width, and a
            // horizontal band from 35% to 66% of the height. The next line turns on
            // restricted-area scanning so that this band applies.
            settings.SetActiveScanningArea(1, new RectF(0f, 0.35f, 1f, 0.66f));
            settings.RestrictedAreaScanningEnabled = true;

            // Replaces the picker's current settings as a whole, so each call to SetTypes starts
            // again from ScanSettings.Create defaults.
            barcodePicker.ApplyScanSettings(settings);
        }

        public void InvokeOnScannedEvent(SmartBarcode smartBarcode)
        {
            // Delivers events one at a time when callbacks overlap; handlers run while the lock is
            // held, so a slow handler blocks the next scan's delivery.
            lock (this)
            {
                if (OnScanned != null)
                    OnScanned(this, smartBarcode);
            }
        }

        private Dictionary<BarcodeType, int> GenerateBarcodeTypesDict()
        {
            Dictionary<BarcodeType, int> dict = new Dictionary<BarcodeType, int>();
            dict.Add(BarcodeType.Code128, Barcode.SymbologyCode128);
            dict.Add(BarcodeType.DataBar14, Barcode.SymbologyGs1Databar);
            dict.Add(BarcodeType.DataBarExpanded, Barcode.SymbologyGs1DatabarExpanded);
            dict.Add(BarcodeType.DataBarLimited, Barcode.SymbologyGs1DatabarLimited);
            dict.Add(BarcodeType.DataMatrix, Barcode.SymbologyDataMatrix);
            dict.Add(BarcodeType.EAN13, Barcode.SymbologyEan13);
            dict.Add(BarcodeType.EAN8, Barcode.SymbologyEan8);
            dict.Add(BarcodeType.ITF, Barcode.SymbologyInterleaved2Of5);
            dict.Add(BarcodeType.QR, Barcode.SymbologyQr);
            dict.Add(BarcodeType.UPCA, Barcode.SymbologyUpca);
            dict.Add(BarcodeType.UPCE, Barcode.SymbologyUpce);
            dict.Add(BarcodeType.Pdf417, Barcode.SymbologyPdf417);
            return dict;
        }

        public void DidScan(IScanSession session)
        {
            // Runs a full garbage collection on every callback, including callbacks that report no
            // new codes.
            GC.Collect();
            if (session.NewlyRecognizedCodes.Count > 0)
            {
                // Only the first newly recognized code is reported; any other codes in the same
                // session are dropped.
                Barcode barcode = (Barcode)session.NewlyRecognizedCodes[0];
                if (barcode != null && barcode.Data != null)
                {
                    BarcodeType barcodeType = generateBarcodeType(barcode.Symbology);
                    String data = barcode.Data;
                    SmartBarcode smartBarcode = new SmartBarcode() { BarcodeType = barcodeType, Data = data};
                    InvokeOnScannedEvent(smartBarcode);
                }
            }
        }

        private BarcodeType generateBarcodeType(int type)
        {
            // Starting from Code128 means an unmapped symbology is reported as Code128 rather than
            // causing a failure. For example, an id not matched by any branch below falls through
            // and returns Code128.
            BarcodeType barcodeType = BarcodeType.Code128;

            if (type == Barcode.SymbologyCode128)
            {
                barcodeType = BarcodeType.Code128;
            }
            else if (type == Barcode.SymbologyDataMatrix)
            {
                barcodeType = BarcodeType.DataMatrix;
            }
            else if (type == Barcode.SymbologyGs1Databar)
            {
                barcodeType = BarcodeType.DataBar14;
            }
            else if (type == Barcode.SymbologyGs1DatabarExpanded)
            {
                barcodeType = BarcodeType.DataBarExpanded;
            }
            else if (type == Barcode.SymbologyGs1DatabarLimited)
            {
                barcodeType = BarcodeType.DataBarLimited;
            }
            else if (type == Barcode.SymbologyEan13)
            {
                barcodeType = BarcodeType.EAN13;
            }
            else if (type == Barcode.SymbologyEan8)
            {
                barcodeType = BarcodeType.EAN8;
            }
            else if (type == Barcode.SymbologyInterleaved2Of5)
            {
                barcodeType = BarcodeType.ITF;
            }
            else if (type == Barcode.SymbologyQr)
            {
                barcodeType = BarcodeType.QR;
            }
            else if (type == Barcode.SymbologyUpca)
            {
                barcodeType = BarcodeType.UPCA;
            }
            else if (type == Barcode.SymbologyUpce)
            {
                barcodeType = BarcodeType.UPCE;
            }
            else if (type == Barcode.SymbologyPdf417)
            {
                 barcodeType = BarcodeType.Pdf417;
            }
            return barcodeType;
        }
    }
}

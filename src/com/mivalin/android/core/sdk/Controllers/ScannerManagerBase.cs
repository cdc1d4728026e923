using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core.sdk.Controllers
{
    /// <summary>
    /// Runs the scanner for the screen on top: starts, pauses and resumes it, and hands each
    /// barcode it reads (or one keyed by hand) to the handler the screen attached, which passes it
    /// to the screen's view model. Reading can be switched off while something covers the
    /// scanner; barcodes read then are dropped.
    /// </summary>
    public abstract class ScannerManagerBase
    {
        /// <summary>
        /// Wait before a delayed resume, so the barcode just read is not read again at once.
        /// </summary>
        private const int resumeDelay_ms = 250;
        private readonly Handler handler = new Handler(Looper.MainLooper);
        protected IScanner scanner;
        private EventHandler<BarcodeEntryParameters> onScanned;
        private bool started;
        private bool paused;
        private bool shouldRead = true;

        protected ScannerManagerBase(IScanner scanner)
        {
            setScanner(scanner);
        }

        public bool isReading => started && !paused && shouldRead;

        public void setScanner(IScanner scanner)
        {
            if (this.scanner != null)
            {
                this.scanner.OnScanned -= scannerOnScanned;
            }
            this.scanner = scanner;
            if (scanner != null)
            {
                scanner.OnScanned += scannerOnScanned;
            }
        }

        /// <summary>
        /// Sets the barcode types, puts the scanner's view on the screen and starts reading.
        /// </summary>
        public virtual void Initialize(List<BarcodeType> barcodeTypes)
        {
            scanner.SetTypes(barcodeTypes);
            associateScannerView();
            AskCameraPermissionIfNeeded();
            Start();
        }

        /// <summary>
        /// The screen's handler replaces any earlier one.
        /// </summary>
        public void AttachOnScannedEvent(EventHandler<BarcodeEntryParameters> action)
        {
            onScanned = action;
        }

        public void Start()
        {
            started = true;
            paused = false;
            scanner.Start();
            showScanAnimation();
        }

        public void Stop()
        {
            started = false;
            scanner.Stop();
            hideScanAnimation();
        }

        public void Pause()
        {
            paused = true;
            scanner.Pause();
            hideScanAnimation();
        }

        /// <summary>
        /// Resumes a started scanner, at once or after a short wait.
        /// </summary>
        public void Resume(bool delayed = false)
        {
            if (delayed)
            {
                handler.PostDelayed(resumeNow, resumeDelay_ms);
                return;
            }
            resumeNow();
        }

        public void ShouldRead(bool shouldRead)
        {
            this.shouldRead = shouldRead;
        }

        /// <summary>
        /// Stops the scanner and forgets the screen's handler; the screen is going away.
        /// </summary>
        public virtual void Remove()
        {
            onScanned = null;
            Stop();
        }

        public abstract void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null);
        public abstract void SetOfflineModeToScannerView();
        public abstract void SetOnlineModeToScannerView();
        public abstract void AddAdminIndicator();
        protected abstract void associateScannerView();
        protected abstract void showScanAnimation();
        protected abstract void hideScanAnimation();
        protected abstract void AskCameraPermissionIfNeeded();

        /// <summary>
        /// A barcode typed in by hand goes to the screen as keyed.
        /// </summary>
        protected void InvokeOnKeydBarcodeEvent(SmartBarcode barcode)
        {
            onScanned?.Invoke(this, new BarcodeEntryParameters(barcode, BarcodeEntryAction.KEYED));
        }

        private void resumeNow()
        {
            if (!started)
            {
                return;
            }
            paused = false;
            scanner.Resume();
            showScanAnimation();
        }

        /// <summary>
        /// The scanner may report on its own thread; the screen gets the barcode on the UI thread.
        /// </summary>
        private void scannerOnScanned(object sender, SmartBarcode barcode)
        {
            if (!isReading || barcode == null)
            {
                return;
            }
            handler.Post(() =>
            {
                if (isReading)
                {
                    onScanned?.Invoke(this, new BarcodeEntryParameters(barcode, BarcodeEntryAction.SCANNED));
                }
            });
        }
    }

    /// <summary>
    /// Puts the scanner's view and what goes over it (scan line, offline label, manual barcode
    /// button, admin label) into the screen's scan area, and takes them out again.
    /// </summary>
    public class ScannerViewAssociator
    {
        private ViewGroup container;
        private View scannerView;
        private View scanAnimation;
        private View manualBarcodeButton;
        private View adminIndicator;
        private OfflineIndicatorGenerator offlineIndicator;

        public void Associate(View scannerView, ViewGroup container, View scanAnimation, OfflineIndicatorGenerator offlineIndicator)
        {
            if (scannerView == null || container == null)
            {
                return;
            }
            detach(this.scanAnimation);
            this.offlineIndicator?.remove();
            this.scannerView = scannerView;
            this.container = container;
            scannerView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            container.AddView(scannerView);
            var scannerGroup = scannerView as ViewGroup;
            if (scanAnimation != null && scannerGroup != null)
            {
                detach(scanAnimation);
                this.scanAnimation = scanAnimation;
                scanAnimation.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                scannerGroup.AddView(scanAnimation);
            }
            if (offlineIndicator != null && scannerGroup != null)
            {
                this.offlineIndicator = offlineIndicator;
                scannerGroup.AddView(offlineIndicator.generateOfflineIndicatorTextView(container.Context));
            }
        }

        public void Disassociate(View scannerView)
        {
            detach(scannerView);
        }

        public void AssociateManualBarcodeButton(View button, ViewGroup parent)
        {
            if (button == null || parent == null)
            {
                return;
            }
            detach(button);
            manualBarcodeButton = button;
            parent.AddView(button);
        }

        public void AssociateAdminIndicator(View scannerView)
        {
            var scannerGroup = scannerView as ViewGroup;
            if (scannerGroup == null)
            {
                return;
            }
            detach(adminIndicator);
            var label = new TextView(scannerView.Context) { Text = LanguageUtils.LocalizedString("adminModeIndicator") };
            var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            label.LayoutParameters = layoutParams;
            adminIndicator = label;
            scannerGroup.AddView(label);
        }

        public void remove()
        {
            detach(manualBarcodeButton);
            detach(adminIndicator);
            detach(scanAnimation);
            offlineIndicator?.remove();
            detach(scannerView);
            manualBarcodeButton = adminIndicator = scanAnimation = scannerView = null;
            offlineIndicator = null;
            container = null;
        }

        private static void detach(View view)
        {
            (view?.Parent as ViewGroup)?.RemoveView(view);
        }
    }
}

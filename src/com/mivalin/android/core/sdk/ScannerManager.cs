/*
 * Connects an IScanner to Android layouts. Initialize stores the container and the scanner's view,
 * and can show an initializing message while deferring the real initialization by three seconds.
 * associateScannerView builds the scan-line animation and offline indicator and hands them, with
 * the view, to ScannerViewAssociator. The online/offline, animation, admin and permission hooks
 * forward to those views, and they skip scanners that have no view. The manual barcode button
 * pauses reading while open, and Remove cancels any pending delay and tears everything down.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk.API;
using com.mivalin.android.core.sdk.Controllers;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class ScannerManager : ScannerManagerBase, IAndroidScannerManager, IScannerManager
    {
        private IManualBarcodeButton manualBarcodeButton;
        private ScannerViewAssociator scannerViewAssociator;
        private ScannerInitializingViewAssociator scannerInitializingViewAssociator;
        private OfflineIndicatorGenerator offlineIndicatorAssociator;
        private RelativeLayout scannerView;
        private RelativeLayout scannerContainer;
        private ScanAnimation scanAnimation;
        /// <summary>
        /// Shared by the deferred-initialization callbacks; Remove cancels and clears it so a
        /// pending callback sees the cancellation.
        /// </summary>
        private System.Threading.CancellationTokenSource delayCancellation;


        public ScannerManager(IScanner scanner) : base(scanner)
        {
        }

        public void Initialize(List<BarcodeType> barcodeTypes, RelativeLayout scanLayout, bool delayScanner = false) 
        {
            scannerContainer = scanLayout;
            scannerView = scanner.GetScannerView() as RelativeLayout;
            // When a delay is requested and the scanner agrees, an initializing message is shown
            // and the real setup runs three seconds later on the layout's thread.
            if (delayScanner && scanner.shouldDelay())
            {
                SetupInitializationView();
                // Reuses an existing source, so several pending delays share one token and a
                // single Remove cancels them all.
                delayCancellation = delayCancellation ?? new System.Threading.CancellationTokenSource();
                var token = delayCancellation.Token;
                // The delay itself is not given the token; cancellation is only noticed by the
                // token check once the posted callback runs.
                System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(delegate
                {
                    scanLayout.Post(() =>
                    {
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }
                        scannerInitializingViewAssociator?.Remove();
                        if (scanLayout != null)
                        {
                            // Calls back into this method with delayScanner left false, so the
                            // second pass goes straight to Initialize(barcodeTypes).
                            Initialize(barcodeTypes, scanLayout);
                        }
                    });
                });
                return;
            }
            Initialize(barcodeTypes);
        }

        /// <summary>
        /// Cancels any pending deferred initialization before removing the button, views and
        /// indicators; the cleared fields make later null-conditional calls do nothing.
        /// </summary>
        public override void Remove()
        {
            base.Remove();
            delayCancellation?.Cancel();
            delayCancellation = null;
            scannerInitializingViewAssociator?.Remove();
            manualBarcodeButton?.Remove();
            manualBarcodeButton = null;
            scannerView = null;
            scannerContainer = null;
            offlineIndicatorAssociator?.remove();
            scannerViewAssociator?.remove();
            scanAnimation = null;
        }

        public override void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null)
        {
            AddManualBarcodeButton(null, departmentItemActions, onDismissCompletion);
        }
        public void AddManualBarcodeButton(ViewGroup parent, DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null)
        {
            // The scanner's own view always wins over the passed parent; if neither exists, no
            // button is created.
            if (scannerView != null)
            {
                parent = scannerView;
            }
            if (parent == null)
            {
                return;
            }
            manualBarcodeButton = SmartResolver.GetInstance<IManualBarcodeButton>();
            // The first callback stops reading. Dismissing without confirming resumes reading and
            // scanning, and a keyed barcode resumes reading before it is raised as a barcode
            // event.
            manualBarcodeButton.Initialize(
                () => ShouldRead(false),
                (didConfirm) =>
                {
                    if (!didConfirm)
                    {
                        ShouldRead(true);
                        this.Resume(false);
                    }
                    onDismissCompletion?.Invoke(didConfirm);
                },
                (bacode) =>
                {
                    ShouldRead(true);
                    InvokeOnKeydBarcodeEvent(bacode);
                },
                departmentItemActions);
            // Relies on scannerViewAssociator already existing, which associateScannerView
            // ensures.
            scannerViewAssociator.AssociateManualBarcodeButton(manualBarcodeButton as View, parent);
        }

        protected override void associateScannerView()
        {
            if (scannerViewAssociator == null)
            {
                scannerViewAssociator = new ScannerViewAssociator();
            }

            // Only scanners with a view get a new scan animation and offline indicator; otherwise
            // the current fields are passed on as they are.
            if (scannerView != null)
            {
                offlineIndicatorAssociator = new OfflineIndicatorGenerator();
                scanAnimation = new ScanAnimation();
            }
            disassociateScannerView();
            scannerViewAssociator.Associate(scannerView, scannerContainer, scanAnimation, offlineIndicatorAssociator);
        }

        private void disassociateScannerView()
        {
            if (scannerView == null)//scanner input mode doesn't have a view to associate, so need to cancell if scanner is no vifwe based
                                    //such as intermec-clru
            {
                return;
            }
            if (scannerViewAssociator == null)
            {
                scannerViewAssociator = new ScannerViewAssociator();
            }
            scannerViewAssociator.Disassociate(scannerView);
        }

        /// <summary>
        /// Offline mode tints the scan box border red and fades in the indicator; both calls do
        /// nothing when the scanner has no view.
        /// </summary>
        public override void SetOfflineModeToScannerView()
        {
            scanAnimation?.SetBackgroundStrokeToOffline();
            offlineIndicatorAssociator?.show();
        }

        public override void SetOnlineModeToScannerView()
        {
            scanAnimation?.SetBackgroundStrokeToNormal();
            offlineIndicatorAssociator?.hide();
        }

        public override void AddAdminIndicator()
        {
            // Needs both the scanner view and its container, so scanners without a view get no
            // admin indicator.
            if (scannerView == null || scannerContainer == null)
            {
                return;
            }
            scannerViewAssociator?.AssociateAdminIndicator(scannerView);
        }

        protected override void showScanAnimation()
        {
            scanAnimation?.Show();
        }

        protected override void hideScanAnimation()
        {
            scanAnimation?.Hide();
        }

        protected override void AskCameraPermissionIfNeeded()
        {
            // Only scanners with a view ask for camera permission.
            if (scannerView == null)
            {
                return;
            }
            SmartResolver.GetInstance<ICameraPermissionManager>().AskPermissionIfNeeded();
        }

        private void SetupInitializationView()
        {
            // Created lazily and reused across delayed initializations; it is given the container
            // stored by Initialize.
            if (scannerInitializingViewAssociator == null)
            {
                scannerInitializingViewAssociator = new ScannerInitializingViewAssociator();
            }
            scannerInitializingViewAssociator.SetupInitializationView(scannerContainer);
        }

    }
}

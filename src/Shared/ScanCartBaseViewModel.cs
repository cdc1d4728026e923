/*
 * Base view model for screens that scan carts or orders. OnViewStart must run before any scan,
 * because it resolves the scanner manager and reads the edit-mode flag. Each scan pauses the
 * scanner, then sends the barcode either to order recovery or to data-pattern recognition.
 * Data-pattern recognition chooses between the subclass cart action and the order flow. Every
 * outcome resumes the scanner, navigates, or leaves it paused, as each callback decides.
 * Subclasses supply the cart action, the navigation, the instruction text and the icon name.
 */
using System;
using MivaLin.ServiceAgent;
using com.mivalin.devices.api;

namespace Shared
{
    public abstract class ScanCartBaseViewModel : MenuViewModel
    {
        private IScannerManager scannerManager;
        protected bool isEditMode;

        public string scanInstructionText { get; protected set; }

        public override void OnViewStart()
        {
            base.OnViewStart();
            scannerManager = SmartResolver.GetInstance<IScannerManager>();
            scanInstructionText = getScanInstructionText();
            RaisePropertyChanged(() => scanInstructionText);
            // Edit mode is read once here, so later changes to it are not seen until the view
            // starts again.
            isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
        }

        protected abstract void executeCartAction(SmartBarcode barcode);
        protected abstract void navigate();
        protected abstract string getScanInstructionText();
        public abstract string getInstructionDrawableName();

        /// <summary>
        /// Pausing first stops further scans from arriving while this one is handled. Each branch
        /// below either resumes the scanner or hands off to a callback that does.
        /// </summary>
        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            scannerManager.Pause();
            // A DataMatrix code is treated as an order code without pattern recognition and starts
            // recovery with isRecovery set to true.
            if (parameters.barcode.BarcodeType == BarcodeType.DataMatrix)
            {
                if (GetSmartOrder() == null)
                {
                    // Recovery is only offered when no order is live; otherwise the user is told
                    // an order already exists.
                    askExcecuteOrderRecovery(parameters.barcode, true);
                }
                else
                {
                    var warning = new OrderLiveSmartException();
                    SmartPopup.Instance.Alert(warning);
                    resumeScanner();
                }
            }
            else
            {
                executeDataPatternActionHandler(parameters.barcode);
            }
        }

        protected void didScanCart(SmartBarcode barcode, ScanCartAction action)
        {
            // scanCartCallback is given both to the handler's Initialize and to
            // ExecuteActionHandlerAsync.
            var handler = SmartResolver.GetInstance<iScanCartActionHandler>();
            handler.Initialize(barcode, action, scanCartCallback);
            ExecuteActionHandlerAsync(handler, true, scanCartCallback);
        }

        protected virtual void scanCartCallback(ActionHandlerOutcome outcome)
        {
            switch (outcome)
            {
                case ActionHandlerOutcome.CartScannedSuccessfully:
                    navigate();
                    break;
                case ActionHandlerOutcome.ScanError:
                    // After a scan error the order is released, and the scanner resumes whether
                    // the release succeeds or fails.
                    executeReleaseOrderActionHandler(() =>
                    {
                        resumeScanner();
                    }, () =>
                    {
                        resumeScanner();
                    });
                    break;
                case ActionHandlerOutcome.CartAlreadyScanned:
                    SmartPopup.Instance.Alert(new SmartException(SmartException.CartAlreadyExistsExceptionCode, ExceptionLevel.Error, null, null));
                    cartAlreadyScanned();
                    resumeScanner();
                    break;
                case ActionHandlerOutcome.AdminServiceInactive:
                    // Reads a stored flag under the inactive-service code; the warning is shown
                    // only while that flag is false.
                    var shouldShowWarning = (bool) AppManager.instance.GetObjectFromAdditionalAttributes(SmartException.AdminServiceInactiveExceptionCode.ToString()??"");
                    if (!shouldShowWarning)
                    {
                        SmartPopup.Instance.Alert(new SmartWarning(SmartException.AdminServiceInactiveExceptionCode, ExceptionLevel.Warning, null, null));
                    }
                    break;
                default:
                    resumeScanner();
                    break;
            }
        }

        private void executeDataPatternActionHandler(SmartBarcode barcode)
        {
            var handler = SmartResolver.GetInstance<IRecognizeDataPatternActionHandler>();
            handler.initialize(barcode.Data);
            // Recognizes the barcode's data pattern to choose the flow. Any result other than an
            // order pattern is treated as a cart scan.
            ExecuteActionHandlerAsync(handler, true, outcome =>
            {
                switch (outcome)
                {
                    case ActionHandlerOutcome.DataPatternCart:
                        executeCartAction(barcode);
                        break;
                    case ActionHandlerOutcome.DataPatternOrder:
                        if (GetSmartOrder() == null)
                        {
                            // Same order flow as a DataMatrix scan, but isRecovery is false.
                            askExcecuteOrderRecovery(barcode, false);
                        }
                        else
                        {
                            var warning = new OrderLiveSmartException();
                            SmartPopup.Instance.Alert(warning);
                            resumeScanner();
                        }
                        break;
                    default:
                        executeCartAction(barcode);
                        break;
                }
            });
        }

        #region handling of ScannedItem 

            protected void resumeScanner()
            {
                scannerManager.Resume(true);
            }

            /// <summary>
            /// Hands the barcode to a resolved executer together with both the recovery handler and
            /// the scan handler. The executer chooses which one to call.
            /// </summary>
            private void askExcecuteOrderRecovery (SmartBarcode barcode, bool isRecovery)
            {
                var taskOrder = SmartResolver.GetInstance<IOrderScanExecuter>();
                taskOrder.execute(barcode, isRecovery, executeOrderRecoveryActionHandler, executeOrderScanActionHandler);
            }

            [Obsolete("[3.14.0] - Should use executeOrderScanActionHandler instead")]
            private void executeOrderRecoveryActionHandler(long orderId, IOrderScanExecuter executer) {
                var handler = SmartResolver.GetInstance<IOrderRecoveryActionHandler>();
                // The device id is cast to long and sent with the order id.
                handler.Initialize(orderId, (long)DeviceUtils.getId());
                ExecuteActionHandlerAsync(handler, true, outcome => orderRecoveryCallback(outcome, executer));
            }

            private void executeOrderScanActionHandler(string barcode, IOrderScanExecuter executer) {
                var handler = SmartResolver.GetInstance<IOrderScanActionHandler>();
                handler.Initialize(barcode, (long)DeviceUtils.getId());
                ExecuteActionHandlerAsync(handler, true, outcome => orderRecoveryCallback(outcome, executer));
            }

            /// <summary>
            /// The scanner resumes when the outcome is not Success or when no order was loaded.
            /// Otherwise the executer, if present, navigates using ExecuteActionHandlerAsync.
            /// </summary>
            private void orderRecoveryCallback(ActionHandlerOutcome outcome, IOrderScanExecuter executer) {
                if (outcome != ActionHandlerOutcome.Success || GetSmartOrder() == null) {
                    resumeScanner();
                    return;
                }
                if (executer != null) {
                    executer.navigate(ExecuteActionHandlerAsync);
                }
            }

            /// <summary>
            /// Empty hook that runs after the cart-already-scanned alert and before the scanner
            /// resumes.
            /// </summary>
            protected virtual void cartAlreadyScanned()
            {
            }

        #endregion
    }
}

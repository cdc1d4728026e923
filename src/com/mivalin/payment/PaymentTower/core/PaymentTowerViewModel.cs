/*
 * Drives the scanning screen, turning a barcode into a loaded ticket for the current order. A scan
 * pauses the scanner and resolves a load-ticket handler, which is initialized with the barcode
 * data and the current order id. It then shows a processing HUD and runs the handler
 * asynchronously. The callback hides the HUD. On success it navigates to the finish screen;
 * otherwise it resumes scanning so another barcode can be tried.
 */
using System.Collections.Generic;
using Shared;
using com.mivalin.payment.cashier.pendingOrder.core;
using com.mivalin.devices.api;

namespace com.mivalin.payment.PaymentTower.core {

    public class PaymentTowerViewModel : PosPaymentViewModel {

        private IScannerManager scannerManager;

        public override void OnViewCreate() {
            base.OnViewCreate();

            // didScanBarcode depends on this field, so scans must not arrive before OnViewCreate
            // runs.
            scannerManager = SmartResolver.GetInstance<IScannerManager>();
        }

        public override List<MenuComponent> getMenuComponents() {
            return checkoutComponets;
        }

        public void didScanBarcode(object sender, BarcodeEntryParameters parameters) {
            scannerManager.Pause();
            executeLoadTicketActionHandler(parameters.barcode);
        }

        public void executeLoadTicketActionHandler(SmartBarcode barcode) {
            // Requires a current SmartOrder in the transaction manager, or this dereference fails.
            long orderId = transactionLifecycleManager.GetSmartOrder().id;

            var loadTicketActionHandler = SmartResolver.GetInstance<ILoadTicketActionHandler>();
            // The barcode's Data is passed as the stationId argument.
            loadTicketActionHandler.Initialize(barcode.Data, orderId);

            HUD.Instance.Show(LanguageUtils.LocalizedString("processing") + "...");
            ExecuteActionHandlerAsync(loadTicketActionHandler, false, loadTicketCallback);
        }

        public void loadTicketCallback(ActionHandlerOutcome outcome) {

            HUD.Instance.Hide();

            if (outcome == ActionHandlerOutcome.Success) {
                SmartNavigator.Instance.Navigate<PaymentTowerFinishViewModel>(null);
            } else {
                // Any outcome other than Success resumes the scanner, which was paused in
                // didScanBarcode.
                SmartResolver.GetInstance<IScannerManager>().Resume(false);
            }
        }
    }
}

/*
 * Asks the user to confirm a scanned barcode before acting on it. A confirmed recovery scan passes
 * the barcode parsed as an order id to orderRecoveryAction. Other confirmed scans pass the raw
 * barcode text to orderScanAction. Declining resumes the scanner. navigate hands the caller's
 * action-handler runner to the localization utility's active-order navigation.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public class OrderScanExecuter : IOrderScanExecuter
    {
        public virtual void execute(com.mivalin.devices.api.SmartBarcode barcode, bool isRecovery, Action<long, IOrderScanExecuter> orderRecoveryAction, Action<string, IOrderScanExecuter> orderScanAction)
        {
            var message = Shared.LanguageUtils.LocalizedString("okBtnUserRecovery");
            SmartException exception = new UserOrderRecoveryConfirmSmartException();
            exception.okText = message;
            // Nothing is invoked until the user answers the confirm popup. The result arrives in
            // this callback.
            SmartPopup.Instance.Confirm(exception, null, (confirm) =>
            {
                if (confirm)
                {
                    if (isRecovery)
                    {
                        long orderId;
                        // If the data is not a valid long, TryParse leaves orderId at 0, and the
                        // recovery action is still called with 0.
                        long.TryParse(barcode.Data, out orderId);
                        orderRecoveryAction?.Invoke(orderId, this);
                    }
                    else
                    {
                        orderScanAction?.Invoke(barcode.Data, this);
                    }
                }
                else
                {
                    // Declining resumes the scanner, with true passed to Resume.
                    SmartResolver.GetInstance<IScannerManager>().Resume(true);
                }
            });
        }

        public virtual void navigate(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync)
        {
            SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder(false, executeActionHandlerAsync);
        }
    }
}

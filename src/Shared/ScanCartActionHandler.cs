/*
 * Scans a cart barcode against the current order through the scan-cart service agent and maps the
 * reply to an outcome. Success stores the returned order and refreshes the currency info. It then
 * gives CartScannedSuccessfully, or Failed when there is no order. Some error codes get their
 * messages filled or their own outcome. Order warnings either count as a success (cart in use) or
 * update the lifecycle manager's order and shopper before the base reports them.
 */
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ScanCartActionHandler : ChangeOrderActionHandler, iScanCartActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="barcode">Barcode.</param>
        /// <param name="warningCallback">Warning callback.</param>
        private SmartBarcode barcode;
        private ScanCartAction action;

        public void Initialize(SmartBarcode barcode, ScanCartAction action, System.Action<ActionHandlerOutcome> warningCallback)
        {
            this.barcode = barcode;
            this.action = action;
            this.warningCallback = warningCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IScanCartServiceAgent serviceAgent = SmartResolver.GetInstance<IScanCartServiceAgent>();
            serviceAgent.Initialize(barcode, action, this.successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        ///OVERRIDE///
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);

            System.Console.WriteLine("ScanCartActionHandler - scanCartCallback");
            // SetSmartOrder runs even when order is null, and generateOutcome then turns that case
            // into Failed.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            Shared.MivaLin.Views.Converters.SmartCurrency.updateInfo();
            this.generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        {
            // A success response carrying no order still counts as Failed; the scan screens wait for
            // CartScannedSuccessfully.
            outcome = order == null ? ActionHandlerOutcome.Failed : ActionHandlerOutcome.CartScannedSuccessfully;
        }

        protected override void ReportError(SmartException smartException)
        {
            // Codes 210 and 314 fill their placeholders before the base reports them.
            if (smartException.code == SmartException.OrderNumOfCartsExceedsTheMaximum)
			{
				// For example, with maxCartNum 4 in the user flow configuration, a description
				// reading "at most {maxCartNumber} carts" becomes "at most 4 carts".
				var maxCartNumber = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration()
                                                 .userFlowConfiguration.maxCartNum;

                smartException.description = smartException.description.Replace("{maxCartNumber}", $"{maxCartNumber}");
                base.ReportError(smartException);
			}
            else if (smartException.code == SmartException.MultipleCartCombinationExceptionCode)
            {
                // Only the first cart's type is checked; with no order or no carts, the message
                // keeps its format placeholder unfilled.
                if (transactionLifecycleManager.GetSmartOrder()?.carts?.Count > 0)
                {
                    var cartType = transactionLifecycleManager.GetSmartOrder().carts[0].type;
                    // isTrolley holds a localization key: a cart type that is set and not Trolley
                    // gives "cart", while Trolley or no type gives "basket". The localized word
                    // then fills the message's format placeholder.
                    var isTrolley = (cartType.HasValue && cartType != CartType.Trolley) ? "cart" : "basket";
                    smartException.message = string.Format(smartException.message, LanguageUtils.LocalizedString(isTrolley));
                }
                base.ReportError(smartException);
            }
            else if (smartException.code == SmartException.CartAlreadyExistsExceptionCode)
            {
                // A duplicate cart is not passed to the base report; the caller gets
                // CartAlreadyScanned instead.
                outcome = ActionHandlerOutcome.CartAlreadyScanned;
            }
            else
            {
                base.ReportError(smartException);
            }
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning)
            {
                OrderSmartWarning orderWarning = smartWarning as OrderSmartWarning;
                // A cart-in-use warning is handled as a success through successCallback, so the
                // order is stored and the warning is not reported.
                if (smartWarning.code == ErrorCode.SCAN_CART_IN_USE){
                    successCallback(orderWarning.smartOrder, orderWarning.shopper);
                    return;
                }

                // Any other order warning still stores its order and shopper before the base
                // reports it; non-order warnings skip this step.
                transactionLifecycleManager.SetSmartOrder(orderWarning.smartOrder);
                transactionLifecycleManager.SetShopper(orderWarning.shopper);
            }

            base.ReportWarning(smartWarning);
        }
    }
}

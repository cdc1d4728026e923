/*
 * Sends a scanned cart barcode with a cart action and returns the order and shopper from the
 * response. It extends ChangeOrderServiceAgent for the callback field and converters. It overrides
 * ReportWarning so that a cart-in-use warning arrives as an exception.
 */
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class ScanCartServiceAgent : ChangeOrderServiceAgent, IScanCartServiceAgent
    {
        private SmartBarcode barcode;
        private ScanCartAction action;
        private string url;

        public void Initialize(SmartBarcode barcode, ScanCartAction action, Action<SmartOrder, Shopper> callbackAction)
        {
            this.barcode = barcode;
            this.action = action;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetScanCartFullURL();
        }

        public async Task Execute()
        {
            // Only the barcode's Data goes into the request, together with the action.
            ScanCartRequest request = new ScanCartRequest(barcode.Data, action);
            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad<OrderResponse>(parameters, callback);
        }

        private void callback(OrderResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
        {
	        // SCAN_CART_IN_USE is thrown as OrderSmartWarning carrying the converted order and
	        // shopper. All other warnings go to the base handling.
	        if (smartWarning.code == ErrorCode.SCAN_CART_IN_USE)
	        {
		        throw new OrderSmartWarning(smartWarning, convertSmartOrder(response), convertShopper(response));
	        }
			return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}

/*
 * Validates a scanned customer against a device's order and returns the updated order and shopper.
 * Initialize stores the inputs and sets the inherited callbackAction. Execute builds the body
 * through getParameters, which subclasses may override, and the success callback uses the base
 * class's conversions. A duplicate-customer warning becomes a thrown exception.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class ValidateCustomerServiceAgent :  ChangeOrderServiceAgent, IValidateCustomerServiceAgent
    {
        private string customerId;
        private long deviceId;
        private string existingCustomerCardContract;
        private string url;

        public void Initialize(string customerId, long deviceId, string existingCustomerCardContract, Action<SmartOrder, Shopper> callbackAction)
        {
            this.customerId = customerId;
            this.deviceId = deviceId;
            this.existingCustomerCardContract = existingCustomerCardContract;
            this.callbackAction = callbackAction;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetScanCustomerFullURL();
        }

        public async Task Execute()
        {
            var parameters = getParameters(url);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse response)
        {
            var order = convertSmartOrder(response);
            var shopper = convertShopper(response);
            callbackAction?.Invoke(order, shopper);
        }

        protected virtual HttpClientParameters getParameters(string url)
        {
            var message = new ValidateCustomerRequestBuilder().build(customerId, deviceId, existingCustomerCardContract);
            return new HttpClientParameters(url, message);
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
        {
            if (smartWarning.code == (int)SmartErrorCode.Warning.CustomerDuplicated)
            {
                // A duplicated customer is raised as a thrown warning built from the response,
                // instead of going through the base warning handling.
                throw createWarningFromResponse(smartWarning, successCallback, response);
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }

        protected override string getRequestJson(object obj)
        {
            // Removes every backslash and any leading or trailing quote from the base
            // serialization, so the base output "{\"id\":7}" becomes {"id":7}. Backslashes inside
            // values are removed too.
            return base.getRequestJson(obj).Replace(@"\", "").Trim('"');
        }
    }
}

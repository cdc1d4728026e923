/*
 * Pushes an order past validation on behalf of an operator, with a given reason, and returns the
 * updated order and shopper. Initialize stores the ids, the reason and the inherited
 * callbackAction. Execute posts an OrderPushRequest, and Callback uses the base class's order and
 * shopper conversions.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class ValidationOverrideServiceAgent : Shared.ServiceAgent.ChangeOrderServiceAgentBase<OverrideValidationResponse>, IValidationOverrideOrderServiceAgent
    {
        private string url;
        private long orderId;
        private long operatorUserId;
        private ReasonType reason;

        public void Initialize(long orderId, long operatorUserId, ReasonType reason, Action<SmartOrder, Shopper> callback)
        {
            this.orderId = orderId;
            this.operatorUserId = operatorUserId;
            this.reason = reason;
            callbackAction = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOverrideValidationFullURL();
        }

        public async Task Execute()
        {
            // The request carries the order id, the operator user id and the reason, in that
            // order.
            var request = new OrderPushRequest(orderId, operatorUserId, reason);

            var parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, Callback);
        }

        public void Callback(OverrideValidationResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action<OverrideValidationResponse> successCallback, OverrideValidationResponse response)
        {
            // An OrderScanError warning is thrown as a PushOrderSmartWarning carrying the
            // converted reasons from the response. Other codes go to the base handling.
            if (smartWarning.code == (int)SmartErrorCode.Warning.OrderScanError)
            {
                var converter = new ReasonTypeConverter();
                throw new PushOrderSmartWarning(smartWarning, converter.Convert(response.reasons));
            }

            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}

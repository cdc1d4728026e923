/*
 * Fetches a customer's paid order history. Initialize resolves the URL, stores the customer id and
 * callback, and creates the order converter. Execute posts the customer id and converts
 * response.orders into SmartOrder objects before handing the list to the callback.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class GetHistoryServiceAgent : SmartResponseServiceAgentBase<OrderSearchResponse>, IGetHistoryServiceAgent
    {
        private Action<System.Collections.Generic.List<SmartOrder>> callbackAction;

        private string customerId;

        private string url;

        SmartOrderConverter smartOrderConverter;

        public void Initialize(string customerId, Action<System.Collections.Generic.List<SmartOrder>> callbackAction)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetHistoricalPaidTransactionsv4FullURL();
            this.callbackAction = callbackAction;
            this.customerId = customerId;
            smartOrderConverter = new SmartOrderConverter();
        }

        public async Task Execute()
        {
            // The customer id is sent wrapped in a UserType body.
            var bodyRequest = new UserType(customerId);
            var httpParameters = new HttpClientParameters(url, bodyRequest);
            await GeneralAsyncLoad(httpParameters, (response) =>
            {
                var smartOrders = smartOrderConverter.Convert(response.orders);
                // Unlike the other agents here, this uses a plain Invoke. A callbackAction must
                // therefore be supplied to Initialize, or a NullReferenceException is thrown once
                // the response arrives.
                callbackAction.Invoke(smartOrders);
            });
        }
    }
}

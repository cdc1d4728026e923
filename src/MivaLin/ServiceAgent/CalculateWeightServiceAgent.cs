/*
 * Asks the weight endpoint to calculate an order's weight. Initialize stores the callback and
 * resolves the URL. Execute posts an OrderWeightRequst and passes the raw OrderResponse straight
 * to the callback, with no conversion.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class CalculateWeightServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, ICalculateWeightServiceAgent
    {
        Action<OrderResponse> callbackAction;

        string url;

        public void Initialize(Action<OrderResponse> callbackAction)
        {
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetCalculateWeightFullUrl();
        }

        public async Task Execute()
        {
            // The body adds no fields of its own. It carries only what BaseOrderRequest defines.
            var body = new OrderWeightRequst();

            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, (response) =>
            {
                callbackAction?.Invoke(response);
            });
        }
    }

    /// <summary>
    /// Empty subclass, so the request has its own type while keeping BaseOrderRequest's content.
    /// </summary>
    public class OrderWeightRequst : BaseOrderRequest
    {
    }
}

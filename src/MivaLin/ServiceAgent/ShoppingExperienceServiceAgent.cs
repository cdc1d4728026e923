/*
 * Submits a rating for an order. Initialize packs the stars and the text into a SmartOrderRateDto
 * and puts the order id into the rating URL. Execute posts that DTO and then calls the
 * parameterless callback.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class ShoppingExperienceServiceAgent : ServiceAgentBase<object>, IShoppingExperienceServiceAgent
    {
        private SmartOrderRateDto rate;
        private Action successCallback;
        private string url;

        public void Initialize(double stars, string text, long orderId, Action successCallback)
        {
            rate = new SmartOrderRateDto();
            // The stars value is stored in Rank unchanged, with no range check here.
            rate.Rank = stars;
            rate.Text = text;
            this.successCallback = successCallback;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetShoppingExperienceRatingFullURL(orderId);
        }

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url, rate);

            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        private void callback(object obj)
        {
            successCallback.Invoke();
        }
    }
}

/*
 * Reads the current weight of a box. Execute posts the box id to the weight URL, and the response
 * string is parsed into a double for the caller. Initialize must be called first.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class GetLiveWeightServiceAgent : ServiceAgentBase<string>, IGetLiveWeightServiceAgent
    {
        private string boxId;
        private string url;
        private Action<double> successCallback;

        public void Initialize(string boxId, Action<double> successCallback)
        {
            this.boxId = boxId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetWeightFromBoxFullURL();
            this.successCallback = successCallback;
        }

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        public void callback(string liveWeight)
        {
            // The English culture makes '.' the decimal separator, so "12.5" gives 12.5 whatever
            // the device locale. Non-numeric text makes double.Parse throw.
            var ci = new System.Globalization.CultureInfo("en");
            double weight = double.Parse(liveWeight, ci);

            successCallback.Invoke(weight);
        }
    }
}

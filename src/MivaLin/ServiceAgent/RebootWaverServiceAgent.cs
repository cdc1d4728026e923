/*
 * Asks the server to reboot a box. Execute posts the box id to the reboot URL and, on success,
 * calls the parameterless callback given to Initialize, which must run first.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class RebootWaverServiceAgent : ServiceAgentBase<object>, IRebootWaverServiceAgent
    {
        private string boxId;
        private string url;
        private Action successCallback;

        public void Initialize(string boxId, Action successCallback)
        {
            this.boxId = boxId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetRebootWaveFullUrl();
            this.successCallback = successCallback;
        }

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        /// <summary>
        /// The response body is ignored. The callback must be non-null because it is invoked
        /// directly.
        /// </summary>
        private void callback(object obj)
        {
            successCallback.Invoke();
        }
    }
}

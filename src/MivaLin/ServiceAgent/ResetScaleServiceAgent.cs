/*
 * Resets a box's scale. Execute posts the box id to the reset URL through the byte-array flow, and
 * any successful result ends in the parameterless callback given to Initialize.
 */
using Shared;
using System.Net.Http;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    public class ResetScaleServiceAgent : ByteArrayServiceAgent, IResetScaleServiceAgent
    {
        private string url;
        private string boxId;
        private Action SuccessCallback;

        public void Initialize(string boxId, Action SuccessCallback)
        {
            this.boxId = boxId;
            this.SuccessCallback = SuccessCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetResetBoxFullURL();
        }

        public async Task Execute()
        {
            HttpClientParameters parameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(parameters, callback);
        }

        /// <summary>
        /// SuccessCallback takes no arguments and must be non-null, because it is invoked directly.
        /// </summary>
        private void callback(byte[] byteContent)
        {
            var response = System.Text.Encoding.UTF8.GetString(byteContent);
            SuccessCallback.Invoke();
        }
    }
}

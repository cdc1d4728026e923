/*
 * Fetches a live image from the box identified by boxId by posting the id to the box image URL,
 * and returns the raw image bytes. Initialize must run before Execute.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class GetLiveImageServiceAgent : ByteArrayServiceAgent, IGetLiveImageServiceAgent
    {
        private string url;
        private string boxId;
        private Action<byte[]> successCallback;

        public void Initialize(string boxId, Action<byte[]> successCallback)
        {
            this.boxId = boxId;
            this.successCallback = successCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetImageFromBoxFullURL();
        }

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        /// <summary>
        /// Null or empty content is dropped without calling back. This includes the empty array
        /// passed when the server answers with a status envelope instead of image data.
        /// </summary>
        private void callback(byte[] byteContent)
        {
            if (byteContent != null && byteContent.Length > 0)
            {
                successCallback.Invoke(byteContent);
            }
        }
    }
}

/*
 * Classifies scanned barcode text into a DataPatternType. Initialize stores the text, the callback
 * and the recognition URL. Execute posts a DataPatternRequest, and the success callback converts
 * the returned pattern type with DataPatternConverter before passing it on.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class RecognizeDataPatternServiceAgent : ServiceAgentBase<DataPatternResponse>, IRecognizeDataPatternServiceAgent
    {
        private string barcodeData;
        private System.Action<DataPatternType> callback;
        private string url;

        public void initialize(string barcodeData, System.Action<DataPatternType> callback)
        {
            this.barcodeData = barcodeData;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDataPatternRecognizeFullUrl();
        }

        public async Task Execute()
        {
            var postRequest = new DataPatternRequest(barcodeData);

            var parameters = new HttpClientParameters(url, postRequest);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        /// <summary>
        /// Conversion runs even when no callback was supplied, because the null check applies only
        /// to the invoke.
        /// </summary>
        private void successCallback(DataPatternResponse response)
        {
            var dataPatternType = response.dataPatternType;
            var dataPattern = new DataPatternConverter().convert(dataPatternType);
            callback?.Invoke(dataPattern);
        }
    }
}

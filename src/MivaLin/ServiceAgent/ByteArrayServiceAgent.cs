/*
 * Decodes responses whose body is either a JSON BaseResponse status envelope or raw bytes such as
 * a file or an image. BaseProcessResponse first tries to read the envelope. If that fails, it
 * treats the body as the payload; otherwise it routes on the header status and passes the callback
 * an empty byte array. Subclasses only supply the request and a byte[] callback.
 */
using System.Net.Http;
using System;
using Shared;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Contracts.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    public abstract class ByteArrayServiceAgent : ServiceAgentBase<byte[]>
    {
        protected override async Task<bool> BaseProcessResponse(Action<byte[]> successCallback,
            HttpResponseMessage httpResponseMessage)
        {
            BaseResponse response = null;

            // Any deserialization failure is swallowed and leaves response null, so binary bodies
            // reach the raw-bytes branch below.
            try
            {
                response = GetBaseResponse((await GetJson(httpResponseMessage)));
            }
            catch { /* NOT an BaseResponse object */ }

            // A body that is not a BaseResponse is passed on as the payload bytes when the request succeeded.
            if (response == null)
            {
                // The 401 check comes before the success test, so an unauthorized raw body throws
                // UnauthorizedSmartException instead of reaching HandleErrorStatus.
                if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    throw new UnauthorizedSmartException();

                if (!httpResponseMessage.IsSuccessStatusCode)
                {
                    HandleErrorStatus(httpResponseMessage, new byte[0]);
                    return false;
                }

                var contentByte = await httpResponseMessage.Content.ReadAsByteArrayAsync();
                HandleOkStatusCode(successCallback, contentByte);
                return true;
            }

            if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                throw new UnauthorizedSmartException();

            // An envelope without a header or a status is treated as malformed JSON and throws.
            ResponseStatus? status = response.header?.status;
            if (status == null)
                throw new JsonSerializationException();

            byte[] emptyBytes = new byte[0];

            // Envelope responses carry no payload, so Ok and Warning pass an empty array. A status
            // outside these three cases skips the callback and still returns true.
            switch (status)
            {
                case ResponseStatus.Ok:
                {
                    HandleOkStatusCode(successCallback, emptyBytes);
                    break;
                }
                case ResponseStatus.Warning:
                {
                    return HandleWarningStatusCode(successCallback, emptyBytes);
                }
                case ResponseStatus.Error:
                {
                    HandleErrorStatus(httpResponseMessage, emptyBytes);
                    return false;
                }
            }

            return true;
        }

        private BaseResponse GetBaseResponse(string json)
        {
            JsonSerializerSettings settings = createJsonSettings();
            var response = JsonConvert.DeserializeObject<BaseResponse>(json, settings);
            return response;
        }
    }
}

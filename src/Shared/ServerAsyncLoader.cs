/*
 * Sends HTTP requests on behalf of view models and routes their replies. GeneralAsyncLoad
 * registers a cancellation source on the view model and shows the HUD unless the call is silent.
 * It POSTs the object as JSON, or sends a GET when the object is null, then hands the reply to
 * BaseProcessResponse. BaseProcessResponse reads the body once, looks for a header.status in it,
 * and then passes the raw bytes to the success handler, defers to the view model for warnings, or
 * throws for errors. Any exception is mapped to a SmartException and reported through the view
 * model's BaseReportError. Request and response logging happens only when the app configuration
 * enables it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Shared
{
    public class ServerAsyncLoader : IAsyncLoader
    {
        /// <summary>
        /// Resolved when the loader is constructed, so SmartResolver must be able to supply an
        /// IApplicationLifecycleManager at that point.
        /// </summary>
        protected IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

        /// <summary>
        /// Returns true for Ok replies and replies without a status, the view model's answer for
        /// warnings, and false for error statuses or any exception; exceptions never escape, they
        /// are reported through viewModel.BaseReportError and the method returns false.
        /// </summary>
        public async Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            var startDateTime = DateTime.Now;
            // Not zero-padded; for example, 9:05:03 becomes "9:5.3". It is used only in log lines.
            var currentTime = startDateTime.Hour + ":" + startDateTime.Minute + "." + startDateTime.Second;

            // Creates the view model's list on first use; each call adds its own source, and this
            // method does not remove it.
            if (viewModel.cancelSrcs == null)
                viewModel.cancelSrcs = new List<CancellationTokenSource>();
            // The HUD timeout is set even for silent calls and uses the same seconds value passed
            // to SmartHttpClient.Create.
            HUD.Instance.SecondsForTimeOut = viewModel.SecondsForTimeoutException;
            if (!silent)
            {
                HUD.Instance.Show("");
                viewModel.IsLoading = true;
            }
            // Registering the source on the view model lets it cancel the pending request; a
            // cancellation surfaces as OperationCanceledException and is mapped to a timeout
            // below.
            var cts = new CancellationTokenSource();
            viewModel.cancelSrcs.Add(cts);
            var appForeground = SmartResolver.GetInstance<IAppForeground>();
            HttpResponseMessage httpResponseMessage = null;
            HttpClient client = null;
            try
            {
                client = SmartHttpClient.Create(viewModel.SecondsForTimeoutException);

                if (obj != null)
                {
                    var json = JsonConvert.SerializeObject(obj);
                    if(isLoggingAllowed())
                    {
                        SmartLogger.log(this.GetType().ToString(), "START - " + currentTime + " - " + url + " - " + json);
                    }
                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    content.Headers.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");
                    httpResponseMessage = await client.PostAsync(url, content, cts.Token);
                }
                else
                {
                    if(isLoggingAllowed())
                    {
                        SmartLogger.log(this.GetType().ToString(), "START - " + currentTime + " - " + url);
                    }
                    httpResponseMessage = await client.GetAsync(url, cts.Token);
                }

                // Exceptions from processing, including those thrown for error statuses and those
                // from the handlers, go to the catch block below.
                var result = await BaseProcessResponse(responseStreamHandler, errorStreamHandler, httpResponseMessage, silent, viewModel);

                // Reached only when the reply was processed without throwing, so the offline flag
                // is cleared.
                BaseViewModel.lastOperationOffline = false;
                viewModel.IsLoading = false;
                if (!silent)
                {
                    HUD.Instance.Hide();
                }

                if(isLoggingAllowed())
                {
                    currentTime = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
                    SmartLogger.log(this.GetType().ToString(), "FINISHED - " + currentTime + " - " + url + " TOTAL: " + (new TimeSpan(DateTime.Now.Ticks - startDateTime.Ticks).TotalMilliseconds) + "ms");
                }
                return result;
            }
            catch (Exception e)
            {
                // Hidden unconditionally, whether or not this call showed it.
                HUD.Instance.Hide();

                SmartException smartException = GenerateSmartExceptionFromException(e);
                if(isLoggingAllowed())
                {
                    currentTime = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
                    SmartLogger.log(this.GetType().ToString(), "FINISH With Errors - " + currentTime + " - " + url + " TOTAL: " + (new TimeSpan(DateTime.Now.Ticks - startDateTime.Ticks).TotalMilliseconds) + "ms");
                    SmartLogger.log(this.GetType().ToString() + " SmartException message", smartException.Message);
                    SmartLogger.log(this.GetType().ToString() + " Exception message", e.Message);
                    SmartLogger.log(this.GetType().ToString() + " SmartException stack trace", e.StackTrace);
                }
                viewModel.IsLoadingByException = false;

                viewModel.BaseReportError(smartException, url, obj, responseStreamHandler, silent);
            }
            finally
            {
                // Runs on every path, so the response and the client are disposed after each call,
                // even when processing throws.
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
                client?.Dispose();
                client = null;
            }
            // Reached only after the catch block has reported the error.
            return false;
        }

        /// <summary>
        /// For a non-success status, the body is first tried as a serialized SmartException, and an
        /// exception built from the status code is the fallback.
        /// </summary>
        private void EnsureSuccessStatusCode(HttpResponseMessage httpResponseMessage, String content)
        {
            var code = httpResponseMessage.StatusCode;
            if ((int)HttpStatusCode.OK == (int)code || httpResponseMessage.IsSuccessStatusCode)
            {
                return;
            }
            var exception = DeserializeSmartException(httpResponseMessage, content);
            if (exception == null)
            {
                return;
            }
            throw exception;
        }

        /// <summary>
        /// Reads the body once as bytes, decodes it as UTF-8 for logging and status parsing, and
        /// passes the same bytes on to the handlers.
        /// </summary>
        private async Task<bool> BaseProcessResponse(Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, HttpResponseMessage httpResponseMessage, bool silent, BaseViewModel viewModel)
        {
            var byteContent = await httpResponseMessage.Content.ReadAsByteArrayAsync();
            var content = Encoding.UTF8.GetString(byteContent);
            if(isLoggingAllowed())
            {
                SmartLogger.log(this.GetType().ToString(), content);
            }

            // Replies without a parseable header.status fall back to HTTP status checking; for
            // example, a 200 with plain data reaches the success handler and returns true, while a
            // 500 with no header throws.
            var responseStatus = GenerateStatusFromResponse(content);
            if (responseStatus == null)
            {
                EnsureSuccessStatusCode(httpResponseMessage, content);
                HandleOkStatusCode(responseStreamHandler, byteContent, silent);
                return true;
            }

            // A status value other than Ok, Warning or Error falls through and returns true
            // without calling any handler.
            switch (responseStatus)
            {
                case ResponseStatus.Ok:
                    HandleOkStatusCode(responseStreamHandler, byteContent, silent);
                    break;
                case ResponseStatus.Warning:
                    return HandleWarningStatusCode(responseStreamHandler, errorStreamHandler, httpResponseMessage, content, byteContent, silent, viewModel);
                case ResponseStatus.Error:
                    HandleErrorStatus(httpResponseMessage, content);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the body does not deserialize to a BaseResponse with a header; parse
        /// errors are swallowed here.
        /// </summary>
        private ResponseStatus? GenerateStatusFromResponse(String content)
        {
            try
            {
                var baseResponse = JsonConvert.DeserializeObject<BaseResponse>(content);
                if (baseResponse == null || baseResponse.header == null)
                {
                    return null;
                }
                return baseResponse.header.status;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// A null handler makes an Ok reply a no-op that still counts as success.
        /// </summary>
        private void HandleOkStatusCode(Action<byte[], bool> responseStreamHandler, byte[] byteContent, bool silent)
        {
            if (responseStreamHandler == null)
            {
                return;
            }
            responseStreamHandler(byteContent, silent);
        }

        /// <summary>
        /// Ignores the HTTP message and the decoded text; the view model alone decides the outcome,
        /// and its return value becomes the load result.
        /// </summary>
        private bool HandleWarningStatusCode(Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, HttpResponseMessage httpResponseMessage, String content, byte[] byteContent, bool silent, BaseViewModel viewModel)
        {
            return viewModel.BaseReportWarning(responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        /// <summary>
        /// A built exception is thrown into GeneralAsyncLoad's catch; if none can be built, this
        /// returns and the caller yields false without reporting anything.
        /// </summary>
        private void HandleErrorStatus(HttpResponseMessage httpResponseMessage, String content)
        {
            var exception = DeserializeSmartExceptionFromHeaderResponse(httpResponseMessage, content);
            if (exception == null)
            {
                return;
            }
            throw exception;
        }

        private SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, String content)
        {
            try
            {
                // Wraps the parsed response so the exception carries the server's header; if that
                // throws, the status-code exception is used, which is null for a 2xx reply.
                return new SmartException(JsonConvert.DeserializeObject<BaseResponse>(content));
            }
            catch
            {
                return GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
        }

        private SmartException DeserializeSmartException(HttpResponseMessage httpResponseMessage, String content)
        {
            try
            {
                // A code of 0 is treated as having no server error payload and is replaced by the
                // status-code exception; a null deserialization result also reaches the catch,
                // through the code access.
                var smartException = JsonConvert.DeserializeObject<SmartException>(content);
                if (smartException.code == 0)
                {
                    return GenerateSmartExceptionFromResponse(httpResponseMessage);
                }
                return smartException;
            }
            catch
            {
                return GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
        }

        /// <summary>
        /// Calls EnsureSuccessStatusCode only to obtain an exception for a non-2xx reply, and
        /// returns null for success codes.
        /// </summary>
        private SmartException GenerateSmartExceptionFromResponse(HttpResponseMessage httpResponseMessage)
        {
            try
            {
                httpResponseMessage.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                return GenerateSmartExceptionFromException(e);
            }
            return null;
        }

        /// <summary>
        /// An existing SmartException is returned unchanged; otherwise the innermost exception
        /// decides the type. For example, an HttpRequestException wrapping a WebException becomes a
        /// timeout, a JsonSerializationException becomes the JSON type, and anything unlisted
        /// becomes GeneralSmartException.
        /// </summary>
        private SmartException GenerateSmartExceptionFromException(Exception exception)
        {
            if (exception is SmartException)
            {
                return exception as SmartException;
            }
            var realException = getInnerException(exception);
            if (realException is System.Net.Sockets.SocketException ||
                realException is System.OperationCanceledException ||
                realException is WebException)
            {
                return new TimeOutSmartException();
            }

            if (realException is JsonSerializationException ||
                realException is InvalidCastException)
            {
                return new GenralJsonSerializtionSmartException();
            }

            if (realException is System.NullReferenceException)
            {
                return new GenralNullReferenceSmartException();
            }

            return new GeneralSmartException();
        }

        /// <summary>
        /// Follows InnerException to the deepest exception; the recursion depth equals the length
        /// of the chain.
        /// </summary>
        private Exception getInnerException(Exception exception)
        {
            if (exception.InnerException == null)
            {
                return exception;
            }
            return getInnerException(exception.InnerException);
        }

        /// <summary>
        /// Logging stays off until the app configuration is loaded; after that it follows
        /// generalConfiguration.requestResponseLog, which must not be null.
        /// </summary>
        private bool isLoggingAllowed()
        {
            if(applicationLifecycleManager.GetAppConfiguration() == null)
            {
                return false;
            }
            return applicationLifecycleManager.GetAppConfiguration().generalConfiguration.requestResponseLog;
        }
    }
}

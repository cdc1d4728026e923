/*
 * Shared HTTP pipeline for the service agents. GeneralAsyncLoad builds a client and POSTs the
 * request object as JSON, or does a GET when there is none. BaseProcessResponse then reads the
 * body, turns a non-success HTTP code into a SmartException, deserializes TResponseBase and routes
 * on the optional status. Every failure, including the SecondsForTimeOut timeout, is mapped by
 * GenerateSmartExceptionFromException and rethrown, so the caller sees it from the awaited task,
 * and the success callback runs only when no exception occurred. cancelSrc is replaced per call
 * and shared with Cancel.
 */
using System;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Shared;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent {

    public abstract class ServiceAgentBase<TResponseBase> {

        /// <summary>
        /// One value drives both the cancellation timer and the client created by
        /// SmartHttpClient.Create.
        /// </summary>
        protected virtual int SecondsForTimeOut { get; set; } = 15;
        /// <summary>
        /// Replaced at the start of every GeneralAsyncLoad, so Cancel reaches only the most
        /// recently started call.
        /// </summary>
        protected CancellationTokenSource cancelSrc;
        protected IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

        /// <summary>
        /// Order of steps: arm the timeout, build the client, apply the headers and authorization,
        /// send, clear the offline flag, then process the response. Any exception is mapped and
        /// rethrown after the finally block disposes the response and the client.
        /// </summary>
        protected async Task GeneralAsyncLoad(HttpClientParameters parameters, Action<TResponseBase> successCallback) {
            string url = parameters.url;
            object obj = parameters.obj;
            DateTime start = DateTime.Now;
            // Not zero-padded: 09:05:07 becomes "9:5.7".
            string time = start.Hour + ":" + start.Minute + "." + start.Second;
            cancelSrc = new CancellationTokenSource();
            // When the timer fires, the send throws a cancellation exception, which
            // GenerateSmartExceptionFromException maps to TimeOutSmartException.
            cancelSrc.CancelAfter(TimeSpan.FromSeconds(SecondsForTimeOut));
            ActionHandlerExecuter.cancelSrcs.Add(cancelSrc);
            HttpResponseMessage httpResponseMessage = null;
            HttpClient client = null;
            try {
                // Sets the process-wide ServicePointManager callback on every call; it accepts a
                // server certificate only when SslPolicyErrors is None.
                ServicePointManager.ServerCertificateValidationCallback = delegate (object a, X509Certificate b, X509Chain e, SslPolicyErrors h) {
                    return h == SslPolicyErrors.None;
                };
                client = SmartHttpClient.Create(SecondsForTimeOut);

                Dictionary<string, string> headers = parameters.headers;
                if (parameters.headers != null) {
                    // Headers go on DefaultRequestHeaders through Add, which throws for names
                    // HttpClient treats as content headers; that exception is mapped to
                    // GeneralSmartException.
                    foreach (string key in headers.Keys) {
                        string value = headers[key];
                        client.DefaultRequestHeaders.Add(key, value);
                    }
                }

                AuthenticationHeaderValue authenticationHeader = parameters.authenticationHeader;
                if (authenticationHeader != null) {
                    // Replaces the client's Authorization header only when the parameters carry
                    // one.
                    client.DefaultRequestHeaders.Authorization = authenticationHeader;
                }

            if (obj != null)
            {
                string json = getRequestJson(obj);
                if (isLoggingAllowed() == true) { SmartLogger.log(GetType().ToString(), "START - " + time + " - " + url + " - " + json); };
                StringContent postContent = new StringContent(json, Encoding.UTF8, "application/json");
                // Accept-Encoding is placed on the content headers with TryAddWithoutValidation,
                // so it does not throw although it is normally a request header.
                postContent.Headers.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");
                httpResponseMessage = await client.PostAsync(url, postContent, cancelSrc.Token);
            }
            else
            {
                if (isLoggingAllowed() == true) { SmartLogger.log(GetType().ToString(), "START - " + time + " - " + url); };
                httpResponseMessage = await client.GetAsync(url, cancelSrc.Token);
            }
                DateTime finishConnectionToServerTime = DateTime.Now;
                // Elapsed time comes from tick difference: 2,500,000 ticks is 250 ms.
                if (isLoggingAllowed() == true) { time = finishConnectionToServerTime.Hour + ":" + finishConnectionToServerTime.Minute + "." + finishConnectionToServerTime.Second; SmartLogger.log(GetType().ToString(), "SERVER FINISHED - " + time + " - " + url + " TOTAL: " + new TimeSpan(DateTime.Now.Ticks - start.Ticks).TotalMilliseconds + "ms"); };

                // Reaching this line means the server answered, so the offline flag is cleared
                // even if processing the response then throws.
                BaseViewModel.lastOperationOffline = false;
                // Exceptions thrown while processing, including a SmartException from a
                // non-success code, land in the catch; a SmartException passes through the mapping
                // unchanged.
                await this.BaseProcessResponse(successCallback, httpResponseMessage);
                if (isLoggingAllowed() == true) { finishConnectionToServerTime = DateTime.Now; time = finishConnectionToServerTime.Hour + ":" + finishConnectionToServerTime.Minute + "." + finishConnectionToServerTime.Second; SmartLogger.log(GetType().ToString(), "FINISHED - " + time + " - " + url + " TOTAL: " + new TimeSpan(DateTime.Now.Ticks - start.Ticks).TotalMilliseconds + "ms"); }
                return;
            }
            catch (Exception e) {
                SmartException smartException = GenerateSmartExceptionFromException(e);
                if (isLoggingAllowed() == true) {
                    time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
                    SmartLogger.log(GetType().ToString(), "FINISH With Errors - " + time + " - " + url + " TOTAL: " + new TimeSpan(DateTime.Now.Ticks - start.Ticks).TotalMilliseconds + "ms");
                    SmartLogger.log(GetType().ToString() + " SmartException message", smartException.Message);
                    SmartLogger.log(GetType().ToString() + " Exception message", e.Message);
                    SmartLogger.log(GetType().ToString() + " SmartException stack trace", e.StackTrace);
                };
                // BaseReportError always throws, so the call ends with the mapped exception.
                BaseReportError(smartException, url, obj, successCallback);
            }
            finally {
                if (httpResponseMessage != null) {
                    httpResponseMessage.Dispose();
                }
                client?.Dispose();
                client = null;
            }
        }

        /// <summary>
        /// The same call for agents that name the response type.
        /// </summary>
        protected Task GeneralAsyncLoad<T>(HttpClientParameters parameters, Action<T> successCallback) where T : TResponseBase
            => GeneralAsyncLoad(parameters, response => successCallback?.Invoke((T)response));

        /// <summary>
        /// Returns true when the response was accepted and false for an Error status that yields no
        /// exception. For example, a 200 reply whose status is Error gets null from the default
        /// header check, so nothing is thrown, the callback is skipped and false is returned.
        /// GeneralAsyncLoad does not read the result.
        /// </summary>
        protected virtual async Task<bool> BaseProcessResponse(Action<TResponseBase> successCallback, HttpResponseMessage httpResponseMessage) {
            string content = await GetJson(httpResponseMessage);
            EnsureSuccessStatusCode(httpResponseMessage, content);
            if (isLoggingAllowed() == true) { SmartLogger.log(GetType().ToString(), content); };
            TResponseBase response = GetResponse(content);
            ResponseStatus? status = this.GenerateStatusFromResponse(response);
            // No status means the response is treated as Ok. The default
            // GenerateStatusFromResponse always returns null, so in this class every parsed
            // response reaches the callback.
            if (status == null) {
                HandleOkStatusCode(successCallback, response);
                return true;
            }
            switch (status) {
                case ResponseStatus.Ok:
                    HandleOkStatusCode(successCallback, response);
                    break;
                case ResponseStatus.Warning:
                    // The default handler returns true without invoking the callback, so warnings
                    // reach it only if a subclass overrides this.
                    return HandleWarningStatusCode(successCallback, response);
                case ResponseStatus.Error:
                    HandleErrorStatus(httpResponseMessage, response);
                    return false;
                // Any other status value returns true without invoking the callback.
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Override point: return a status taken from the parsed response to enable the switch in
        /// BaseProcessResponse.
        /// </summary>
        protected virtual ResponseStatus? GenerateStatusFromResponse(TResponseBase response) {
            return null;
        }

        /// <summary>
        /// 2xx returns at once, and 401 throws UnauthorizedSmartException. Any other code tries to
        /// read an error from the body. A null result returns normally, so the body is then
        /// deserialized as a regular response.
        /// </summary>
        private void EnsureSuccessStatusCode(HttpResponseMessage httpResponseMessage, string content) {
            HttpStatusCode code = httpResponseMessage.StatusCode;
            if ((code == HttpStatusCode.OK) || httpResponseMessage.IsSuccessStatusCode) {
                return;
            }
            if (code == HttpStatusCode.Unauthorized) {
                throw new UnauthorizedSmartException();
            }
            SmartException smartException = DeserializeSmartException(httpResponseMessage, content);
            if (smartException == null) {
                return;
            }
            throw smartException;
        }

        protected void HandleOkStatusCode(Action<TResponseBase> successCallback, TResponseBase response) {
            if (successCallback != null) {
                successCallback(response);
            }
        }

        /// <summary>
        /// Override point. The returned bool becomes BaseProcessResponse's result.
        /// </summary>
        protected virtual bool HandleWarningStatusCode(Action<TResponseBase> successCallback, TResponseBase response) {
            return true;
        }

        /// <summary>
        /// Throws only when an exception can be built; otherwise returns, and the caller reports
        /// false.
        /// </summary>
        protected void HandleErrorStatus(HttpResponseMessage httpResponseMessage, TResponseBase response) {
            SmartException smartException = DeserializeSmartExceptionFromHeaderResponse(httpResponseMessage, response);
            if (smartException == null) {
                return;
            }
            throw smartException;
        }

        /// <summary>
        /// Always rethrows the mapped exception so it leaves GeneralAsyncLoad.
        /// </summary>
        private void BaseReportError(SmartException smartException, string url, object obj, Action<TResponseBase> successCallback) {
            throw smartException;
        }

        /// <summary>
        /// If the body has code 0, it is reparsed as BaseResponse, and a header whose status is not
        /// Error yields null. Otherwise a SmartException is built from that BaseResponse. If the
        /// body has a nonzero code, that code is replaced by "80" plus the HTTP code, so 500
        /// becomes 80500. An empty or non-JSON body ends in the catch.
        /// </summary>
        private SmartException DeserializeSmartException(HttpResponseMessage httpResponseMessage, string content) {
            try {
                SmartException smartException = JsonConvert.DeserializeObject<SmartException>(content);

                if (smartException.code == 0) {
                    BaseResponse jsonContent = JsonConvert.DeserializeObject<BaseResponse>(content);
                    if (jsonContent.header != null && jsonContent.header.status != ResponseStatus.Error) {
                        return null;
                    }
                    smartException = new SmartException(jsonContent);
                }
                else {
                    smartException.code = getGeneralExceptionCode((int) httpResponseMessage.StatusCode);
               }

                return smartException;
            }
            catch {
                return GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws for a non-2xx code, which is mapped with that HTTP code,
        /// so 404 gives 80404; a 2xx code returns null.
        /// </summary>
        protected SmartException GenerateSmartExceptionFromResponse(HttpResponseMessage httpResponseMessage) {
            try {
                httpResponseMessage.EnsureSuccessStatusCode();
                return null;
            }
            catch (Exception e) {
                return GenerateSmartExceptionFromException(e, (int)httpResponseMessage.StatusCode);
            }
        }

        /// <summary>
        /// Override point for reading an error from a parsed response; the default looks only at
        /// the HTTP status.
        /// </summary>
        protected virtual SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, TResponseBase response) {
            return GenerateSmartExceptionFromResponse(httpResponseMessage);
        }

        /// <summary>
        /// A SmartException is returned as is. Otherwise the deepest inner exception is checked in
        /// this order: network or cancellation types, a TaskCanceledException on the outer
        /// exception, or the resolver's own check give a timeout; JSON or cast errors give a
        /// serialization error; a null reference gives a null-reference error. Anything else is
        /// general, coded "80"+httpCode when a code is given.
        /// </summary>
        private SmartException GenerateSmartExceptionFromException(Exception exception, int httpCode = 0) {
            if (exception is SmartException) {
                return exception as SmartException;
            }

            Exception innerException = getInnerException(exception);

            INetworkExceptionResolver networkExceptionResolver = SmartResolver.GetInstance<INetworkExceptionResolver>();
            SmartException smartException;
            if (innerException is SocketException || innerException is OperationCanceledException || innerException is WebException || exception is TaskCanceledException || networkExceptionResolver.checkIfIsNetworkException(exception)) {
                smartException = new TimeOutSmartException();
            }
            else {
                if (innerException is JsonException || innerException is JsonSerializationException || innerException is InvalidCastException) {
                    smartException = new GenralJsonSerializtionSmartException();
                }
                else {
                    if (innerException is NullReferenceException) {
                        smartException = new GenralNullReferenceSmartException();
                    }
                    else {
                        smartException = new GeneralSmartException();
                        if (httpCode != 0) {
                            int code = getGeneralExceptionCode(httpCode);
                            smartException.code = code;
                        }
                    }
                }
            }

            return smartException;
        }

        /*
            This function prepends '80' to the beginning of the httpCode,
            and the result is the new general code
        */
        private int getGeneralExceptionCode(int code) {
            // Example: 503 becomes "80503", then 80503.
            return Int32.Parse("80" + code);
        }

        /// <summary>
        /// Follows InnerException recursively and returns the deepest one, or the exception itself
        /// when it has none.
        /// </summary>
        private Exception getInnerException(Exception exception) {
            if (exception.InnerException == null) {
                return exception;
            }
            return getInnerException(exception.InnerException);
        }

        /// <summary>
        /// When no IJsonSettings instance gives settings, null is passed and Json.NET uses its
        /// default settings.
        /// </summary>
        protected virtual TResponseBase GetResponse(string json) {
            JsonSerializerSettings settings = createJsonSettings();
            return JsonConvert.DeserializeObject<TResponseBase>(json, settings);
        }

        protected async Task<string> GetJson(HttpResponseMessage httpResponseMessage) {
            return await httpResponseMessage.Content.ReadAsStringAsync();
        }

        protected virtual JsonSerializerSettings createJsonSettings() {
            return SmartResolver.GetInstance<IJsonSettings>()?.getSettings();
        }

        protected virtual string getRequestJson(object obj) {
            JsonSerializerSettings settings = createJsonSettings();
            return JsonConvert.SerializeObject(obj, settings);
        }

        /// <summary>
        /// Before any call, cancelSrc is null and this does nothing; otherwise the cancellation
        /// ends the pending call with TimeOutSmartException.
        /// </summary>
        public void Cancel() {
            cancelSrc?.Cancel();
        }

        protected bool isLoggingAllowed() {
            // Logging is on only when a configuration exists and its requestResponseLog flag is
            // true.
            return applicationLifecycleManager.GetAppConfiguration() == null ? false : applicationLifecycleManager.GetAppConfiguration().generalConfiguration.requestResponseLog;
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Shared;

namespace com.mivalin.android.core.sdk.Tools
{
    /// <summary>
    /// HTTP handlers for SmartHttpClient: a direct one, or one going through the proxy set in the settings.
    /// </summary>
    public class AndroidHttpMassegeHandlerProvider : IHttpMassegeHandlerProvider
    {
        public HttpMessageHandler GetHandler() => new HttpClientHandler { UseProxy = false };

        public HttpMessageHandler GetHandler(string proxyAddress, int proxyPort) =>
            new HttpClientHandler { UseProxy = true, Proxy = new WebProxy(new UriBuilder(proxyAddress) { Port = proxyPort }.Uri) };
    }

    /// <summary>
    /// A failure is a network one when some exception in its chain is a socket, I/O or timeout
    /// error, or an HTTP request that got no answer.
    /// </summary>
    public class AndroidNetworkExceptionResolver : INetworkExceptionResolver
    {
        public bool checkIfIsNetworkException(Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is SocketException || e is IOException || e is WebException || e is TimeoutException
                    || (e is HttpRequestException request && request.StatusCode == null))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Hands on to the update check, which installs the newer version the server names.
    /// </summary>
    public class AppUpdater : Shared.IAppUpdater
    {
        public void Update()
        {
            var checkForUpdates = SmartResolver.GetInstance<ICheckForUpdatesExecuter>();
            checkForUpdates.Initialize(null);
            checkForUpdates.Execute();
        }
    }
}

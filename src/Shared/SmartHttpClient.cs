/*
 * Creates HttpClient instances from process-wide static proxy and authorization settings. The
 * setters affect only what later Create calls build; clients already made keep their handler and
 * headers. Handlers come from the resolved handler provider, with or without a proxy host and
 * port.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Shared
{
    public class SmartHttpClient
    {
        private static bool proxyEnabled = false;
        private static string proxyIpAddress = null;
        private static int proxyPort = 0;

        private static string authScheme = null;
        private static string authParam = null;

        public static HttpClient Create(int timeout)
        {
            HttpClient client;

            if (proxyEnabled)
                client = getProxyClient();
            else
                client = getNormalClient();

            client.Timeout = TimeSpan.FromSeconds(timeout);
            // Timeout is in seconds. The Authorization header is set only when both the scheme and
            // the parameter are non-empty.
            client.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");

            if (!string.IsNullOrEmpty(authScheme) && !string.IsNullOrEmpty(authParam))
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(authScheme, authParam);

            return client;
        }

        public static void setProxyEnabled(bool enabled, string ipAddress = null, string port = null)
        {
            if (enabled)
            {
                proxyIpAddress = ipAddress;
                try
                {
                    // A null, non-numeric or out-of-range port throws here, which falls back to a
                    // disabled proxy with the address and port cleared. A port of "8080" enables
                    // the proxy on port 8080.
                    proxyPort = Int32.Parse(port);
                    proxyEnabled = true;
                }
                catch (Exception)
                {
                    setProxyEnabled(false);
                    proxyEnabled = false;
                }
            }
            else
            {
                proxyIpAddress = null;
                proxyPort = 0;
                proxyEnabled = false;

            }
        }

        public static string getProxyHost()
        {
            // Returns "address:port", or null when either part is missing.
            if (string.IsNullOrEmpty(proxyIpAddress) || proxyPort == 0)
            {
                return null;
            }

            return string.Format("{0}:{1}", proxyIpAddress, proxyPort);
        }

        public static void setAuthentication(string scheme, string parameter)
        {
            authScheme = scheme;
            authParam = parameter;
        }

        private static HttpClient getProxyClient()
        {
            // A port of 0 or an empty address yields a client without the proxy even when the
            // proxy flag is on, for example after a port string of "0".
            if (string.IsNullOrEmpty(proxyIpAddress) || proxyPort == 0)
                return getNormalClient();

            var proxyHandlerProvider = SmartResolver.GetInstance<IHttpMassegeHandlerProvider>();
            return new HttpClient(proxyHandlerProvider.GetHandler(proxyIpAddress, proxyPort));
        }

        private static HttpClient getNormalClient()
        {
            var proxyHandlerProvider = SmartResolver.GetInstance<IHttpMassegeHandlerProvider>();
            return new HttpClient(proxyHandlerProvider.GetHandler());
        }
    }
}

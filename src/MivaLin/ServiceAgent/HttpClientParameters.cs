/*
 * Carries what GeneralAsyncLoad needs for one request: the URL, an optional body object, optional
 * extra headers and an optional Authorization header. The chained constructors fill absent parts
 * with null. A null body makes GeneralAsyncLoad send a GET, and a non-null one makes it POST JSON.
 */
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace MivaLin.ServiceAgent
{
    public class HttpClientParameters
    {
        public string url { get; private set; }
        public object obj { get; private set; }
        public Dictionary<string, string> headers { get; private set; }
        public AuthenticationHeaderValue authenticationHeader { get; private set; }

        public HttpClientParameters(string url, object obj, AuthenticationHeaderValue authenticationHeader, Dictionary<string, string> headers)
        {
            this.url = url;
            this.obj = obj;
            this.authenticationHeader = authenticationHeader;
            this.headers = headers;
        }

        public HttpClientParameters(string url, object obj, AuthenticationHeaderValue authenticationHeader) : this(url, obj, authenticationHeader, null) { }
        public HttpClientParameters(string url, object obj, Dictionary<string, string> headers) : this(url, obj, null, headers) { }
        public HttpClientParameters(string url, object obj) : this(url, obj, null, null) { }
        public HttpClientParameters(string url) : this(url, null, null, null) { }

        /// <summary>
        /// Creates the dictionary on first use and replaces an existing value, so adding the same
        /// key twice keeps only the second value.
        /// </summary>
        public void addHeader(string key, string value)
        {
            if (headers == null) headers = new Dictionary<string, string>();
            if (headers.ContainsKey(key)) headers.Remove(key);
            headers.Add(key, value);
        }

        /// <summary>
        /// Overwrites any Authorization given to a constructor; GeneralAsyncLoad applies it only
        /// when it is non-null.
        /// </summary>
        public void setAuthentication(string scheme, string parameter)
        {
            authenticationHeader = new AuthenticationHeaderValue(scheme, parameter);
        }

    }
}

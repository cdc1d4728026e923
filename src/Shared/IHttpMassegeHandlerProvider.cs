/*
 * Supplies an HttpMessageHandler, either a default one or one for a given proxy address and port.
 */
using System;
using System.Net.Http;

namespace Shared {
    public interface IHttpMassegeHandlerProvider {
        HttpMessageHandler GetHandler();
        HttpMessageHandler GetHandler(String proxyAddress, Int32 proxyPort);
    }
}

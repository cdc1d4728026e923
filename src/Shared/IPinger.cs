/*
 * Pings a host and reports a boolean result to a callback. It also exposes Dispose.
 */
using System;

namespace Shared
{
    public interface IPinger
    {
        void Ping(String host, Action<Boolean> callback);
		void Dispose();
    }
}

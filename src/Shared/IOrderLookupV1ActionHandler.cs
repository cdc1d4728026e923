/*
 * Obsolete lookup handler with the same optional order id and device id Initialize. The attribute
 * names the interface to use instead.
 */
using System;

namespace Shared {
    [Obsolete("OrderLookupV1 is deprecated, please use IOrderLookupActionHandler instead. [3.14.0]")]
    public interface IOrderLookupV1ActionHandler : IActionHandlerBase {
        void Initialize(Int64? orderId = null, Int64? deviceId = null);
    }
}

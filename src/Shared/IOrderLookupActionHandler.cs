/*
 * Action handler configured with an optional order id and an optional device id, both null by
 * default.
 */
using System;

namespace Shared {
    public interface IOrderLookupActionHandler : IActionHandlerBase {
        void Initialize(Int64? orderId = null, Int64? deviceId = null);
    }
}

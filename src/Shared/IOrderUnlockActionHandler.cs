/*
 * Action handler configured with an order id and an optional user id that defaults to null.
 */
using System;

namespace Shared {
    public interface IOrderUnlockActionHandler : IActionHandlerBase {
        void Initialize(Int64 orderId, Int64? userId = null);
    }
}

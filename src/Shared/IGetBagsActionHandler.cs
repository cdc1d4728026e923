/*
 * Action handler contract whose Initialize takes a 64-bit order id.
 */
using System;

namespace Shared {
    public interface IGetBagsActionHandler : IActionHandlerBase {
        void Initialize(Int64 orderId);
    }
}

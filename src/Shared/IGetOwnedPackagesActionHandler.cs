/*
 * Action handler configured with a long order id and a SmartException error callback.
 */
using System;

namespace Shared {
    public interface IGetOwnedPackagesActionHandler : IActionHandlerBase {
        void Initialize(long orderId, Action<SmartException> errorCallback);
    }
}

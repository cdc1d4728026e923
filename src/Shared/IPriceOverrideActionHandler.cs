/*
 * Action handler configured with an order id, a scanned item and a new price as a double.
 */
using System;

namespace Shared {
    public interface IPriceOverrideActionHandler : IActionHandlerBase {
        void Initialize(Int64 orderId, ScannedItem scannedItem, Double newPrice);
    }
}

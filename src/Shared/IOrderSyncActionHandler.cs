/*
 * Action handler configured with an order id, a list of scanned items and a warning callback.
 */
using System;
using System.Collections.Generic;
namespace Shared {
    public interface IOrderSyncActionHandler : IActionHandlerBase {
        void Initialize(long orderId, List<ScannedItem> scannedItems, Action<ActionHandlerOutcome> warningCallback);
    }
}

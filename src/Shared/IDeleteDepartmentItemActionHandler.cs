/*
 * Action handler configured with an order id, a scanned item, a barcode entry method and a
 * callback for warning outcomes.
 */
using System;

namespace Shared {
    public interface IDeleteDepartmentItemActionHandler : IActionHandlerBase {
        void Initialize(Int64 orderId, ScannedItem scannedItem, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod, Action<ActionHandlerOutcome> warningCallback);
    }
}

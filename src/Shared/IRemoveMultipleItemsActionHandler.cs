/*
 * Action handler configured with an order id, a list of barcode parameters, a remove-all flag and
 * a warning callback.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared {
    public interface IRemoveMultipleItemsActionHandler : IActionHandlerBase {
        void Initialize(Int64 orderId, List<BarcodeParameters> barcodeParameters, bool removeAll, Action<ActionHandlerOutcome> warningCallback);
    }
}

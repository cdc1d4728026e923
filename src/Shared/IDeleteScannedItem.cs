/*
 * Deletion contract that takes the order id, the item, its barcode parameters, delete-all and HUD
 * flags, a result callback, and the runner used to execute action handlers.
 */
using Android.App;
using System;

namespace Shared
{
    public interface IDeleteScannedItem
    {
		void Initialize(long orderId, ScannedItem scannedItem, Shared.MivaLin.Model.BarcodeParameters barcodeParameters, bool deleteAll, bool showHud, Action<ActionHandlerOutcome> callback, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAction);
    }
}

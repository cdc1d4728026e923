/*
 * Chooses and runs the action handler that deletes a scanned item from an order. A department-type
 * item goes to the delete-department handler together with the barcode entry method. Any other
 * item goes to the remove-multiple-items handler with a one-element list of barcode parameters and
 * the deleteAll flag. The chosen handler is passed to the caller-supplied executor together with
 * showHud, and its outcome is forwarded to callback.
 */
using System;
using Shared.MivaLin.Model;

namespace Shared
{
    public class DeleteScannedItem : IDeleteScannedItem
    {
        public void Initialize( long orderId, ScannedItem scannedItem,
                                Shared.MivaLin.Model.BarcodeParameters barcodeParameters,
                                bool deleteAll,
                                bool showHud,
                                Action<ActionHandlerOutcome> callback,
                                Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAction)
        {
            IActionHandlerBase actionHandler = null;
            // Only a non-null item of type DEPARTMENT takes the department path; everything else,
            // including a null item, takes the item path.
            if (scannedItem != null && scannedItem.type == ScannedItemType.DEPARTMENT)
            {
                actionHandler = executeDeleteDepartmentActionHandler(orderId, scannedItem, barcodeParameters.entryMethod, callback);
            }
            else
            {
                string barcode = barcodeParameters.barcode.Data != null ? barcodeParameters.barcode.Data : scannedItem.scannedBarcode;
                actionHandler = executeDeleteItemActionHandler(orderId, barcodeParameters, deleteAll, callback);
            }

            // callback goes both to the handler's Initialize and to this wrapper; the wrapper
            // skips it when it is null.
            executeActionHandlerAction(actionHandler, showHud, (outcome) =>
            {
                callback?.Invoke(outcome);
            });
        }

        private IActionHandlerBase executeDeleteItemActionHandler(long orderId, Shared.MivaLin.Model.BarcodeParameters barcodeParameters, bool removeAll, Action<ActionHandlerOutcome> callback)
        {
            IRemoveMultipleItemsActionHandler actionHandler = SmartResolver.GetInstance<IRemoveMultipleItemsActionHandler>();
            // The single parameters object is wrapped in a list because this handler takes a list
            // of barcodes.
            actionHandler.Initialize(orderId, new System.Collections.Generic.List< Shared.MivaLin.Model.BarcodeParameters> { barcodeParameters }, removeAll, callback);
            return actionHandler;
        }

        private IActionHandlerBase executeDeleteDepartmentActionHandler(long orderId, ScannedItem scannedItem, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod,  Action<ActionHandlerOutcome> callback)
        {
            IDeleteDepartmentItemActionHandler actionHandler = SmartResolver.GetInstance<IDeleteDepartmentItemActionHandler>();
            actionHandler.Initialize(orderId, scannedItem, entryMethod, callback);
            return actionHandler;
        }
    }
}

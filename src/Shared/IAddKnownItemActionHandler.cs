/*
 * Action handler for an order item given as a ScannedItem with a quantity, given its inputs
 * through Initialize before ExecuteAsync.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public interface IAddKnownItemActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, MivaLin.Model.BarcodeEntryMethod entryMethod, int quantity, Action<ActionHandlerOutcome> warningCallback, long? scannedItemId = null);
    }
}

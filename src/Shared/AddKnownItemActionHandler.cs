/*
 * Adds an already-known item to an order by reusing the scanned-item add flow: Initialize keeps
 * the whole item but hands only its barcode to the base Initialize, and the offline override
 * copies the requested quantity and entry method onto that item before writing it into the active
 * offline order.
 */
using System;
using Newtonsoft.Json;
using Shared.MivaLin.Model;

namespace Shared
{
    public class AddKnownItemActionHandler : AddScannedItemActionHandler, IAddKnownItemActionHandler
    {
        private ScannedItem knownItem;
        public void Initialize(long orderId, ScannedItem knownItem, BarcodeEntryMethod entryMethod, int quantity, Action<ActionHandlerOutcome> warningCallback, long? scannedItemId = null)
        {
            // Stored before the base call because handleOfflineItem reads it later.
            this.knownItem = knownItem;
            Initialize(orderId, knownItem.item.barcode, entryMethod, quantity, warningCallback, scannedItemId);
        }

        protected override void handleOfflineItem()
        {
            knownItem.quantity = quantity;
            knownItem.entryMethod = entryMethod;

            OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
            offlineItemHandler.addOrUpdateOfflineItemInActiveOrder(knownItem, quantity, scannedItemId);
            offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();
        }
    }
}

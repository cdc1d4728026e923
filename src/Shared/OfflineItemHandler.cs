/*
 * Keeps the active order's item list and item count up to date locally when the server cannot be
 * reached. It builds placeholder offline items from a raw barcode and merges signed quantity
 * changes into matching lines. Every method reads and writes the order held by the shared
 * transaction lifecycle manager. Callers apply a change first and then call
 * removeItemFromActiveOrderListIfNeccessary, which drops lines whose quantity has fallen to zero
 * or below.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin.Model;

namespace Shared
{
    public class OfflineItemHandler
    {
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        /// <summary>
        /// The item has no price data, only an empty SalePrice, and the raw barcode is used as both
        /// its name and its barcode. The entry reason is always ORDER, while the action defaults to
        /// SCANNED.
        /// </summary>
        public ScannedItem generateOfflineScannedItem(string barcode, int quantity, BarcodeEntryAction action = BarcodeEntryAction.SCANNED)
        {
            var itemBarcode = barcode;
            var item = new Item
            {
                type = "Item",
                name = itemBarcode,
                barcode = itemBarcode
            };
            var scannedItem = new ScannedItem
            {
                salePrice = new SalePrice(),
                quantity = quantity,
                scannedBarcode = itemBarcode,
                type = ScannedItemType.OFFLINE,
                entryMethod = new BarcodeEntryMethod(action, BarcodeEntryReason.ORDER),
                item = item
            };
            return scannedItem;
        }

        /// <summary>
        /// Negative quantities remove units. totalItems is changed by quantity on every path, even
        /// when a line is removed outright.
        /// </summary>
        public void addOrUpdateOfflineItemInActiveOrder(ScannedItem scannedItem, int quantity, long? scannedItemId = null)
        {
            var activeOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // A SELECTED entry is matched against lines differently from a scanned one in the loop
            // below.
            var isSelected = scannedItem.entryMethod.action == BarcodeEntryAction.SELECTED;
            var existingItems = findExistingItemsForOfflineItem(activeOrder, scannedItem);
            ScannedItem existingItem = null;
            foreach (var item in existingItems)
            {
                var isExistingItemOffline = item.type == ScannedItemType.OFFLINE;
                // When an id is given, only a line with that exact non-null id is taken, and the
                // other matching rules are skipped.
                if (scannedItemId != null)
                {
                    if (item.id == null) continue;
                    if (scannedItemId != item.id) continue;
                    existingItem = item;
                    break;
                }
                // Without an id, a line is taken in two cases. A selected entry takes a line with
                // no id that is non-offline when adding, or offline when removing. An unselected
                // entry takes the first offline line.
                if (!(item.id == null && isSelected && (quantity > 0 ? !isExistingItemOffline : isExistingItemOffline)))
                {
                    if (!(!isSelected & isExistingItemOffline)) continue;
                }
                existingItem = item;
                break;
            }
            // If no rule picked a line, the first line with the same barcode is used.
            if (existingItem == null && existingItems.Count > 0)
            {
                existingItem = existingItems[0];
            }
            if (scannedItemId != null && existingItem != null && existingItem.id != null && scannedItemId == existingItem.id)
            { }
            else if (!isSelected && quantity > 0 && existingItem != null && existingItem.entryMethod != null &&
                     existingItem.entryMethod.action == BarcodeEntryAction.SELECTED)
            {
                existingItem = null;
            }
            if (existingItem != null && existingItem.entryMethod != null)
            {
                // The new item takes over the matched line's entry method, so a line added below
                // keeps the original action and reason.
                scannedItem.entryMethod = existingItem.entryMethod;
            }
            // A new line is added when nothing matched, or when adding to a non-offline line.
            // Removing from a non-offline line drops it entirely. An offline line only has its
            // quantity changed. For example, an offline line with 2 units and a quantity of 1 ends
            // with 3 units, and totalItems rises by 1.
            if (existingItem == null || (existingItem.type != ScannedItemType.OFFLINE && quantity > 0))
            {
                activeOrder.items.Add(scannedItem);
            }
            else if (existingItem != null && existingItem.type != ScannedItemType.OFFLINE)
            {
                activeOrder.items.Remove(existingItem);
            }
            else
            {
                existingItem.quantity += quantity;
            }

            activeOrder.totalItems += quantity;
        }

        /// <summary>
        /// Compares the scanned barcode of each line, falling back to its item barcode, with the
        /// new item's item barcode. Lines with no barcode never match.
        /// </summary>
        private List<ScannedItem> findExistingItemsForOfflineItem(SmartOrder activeOrder, ScannedItem scannedItem)
        {
            var existingItems = new List<ScannedItem>();
            foreach (var item in activeOrder.items)
            {
                var itemBarcode = item.scannedBarcode ?? item.item.barcode;
                if (!string.IsNullOrEmpty(itemBarcode) && itemBarcode.Equals(scannedItem.item.barcode))
                {
                    existingItems.Add(item);
                }
            }

            return existingItems;
        }

        /// <summary>
        /// Matches the first line by item barcode alone. For example, with an existing quantity of
        /// 2, a change of -3 removes the line, while -2 leaves it at 0 for the clean-up method to
        /// drop.
        /// </summary>
        public void addOrUpdateKnownItemInActiveOrder(ScannedItem scannedItem, int quantity)
        {
            var existingItem =
                transactionLifecycleManager.GetSmartOrder().items.FirstOrDefault(
                    si => si.item.barcode == scannedItem.item.barcode);
            // A removal for a barcode that is not in the order adds no line, but totalItems is
            // still reduced below.
            if (existingItem == null && quantity > 0)
            {
                scannedItem.quantity = quantity;
                transactionLifecycleManager.GetSmartOrder().items.Add(scannedItem);
            }
            else if (existingItem != null)
            {
                if (-quantity > existingItem.quantity)
                {
                    transactionLifecycleManager.GetSmartOrder().items.Remove(existingItem);
                }
                else
                {
                    existingItem.quantity += quantity;
                }
            }

            transactionLifecycleManager.GetSmartOrder().totalItems += quantity;
        }

        public void removeItemFromActiveOrderListIfNeccessary()
        {
            // Iterates over a copy, because removing from the list being enumerated would throw.
            foreach (var item in new List<ScannedItem>(transactionLifecycleManager.GetSmartOrder().items))
            {
                if (item.quantity <= 0)
                {
                    transactionLifecycleManager.GetSmartOrder().items.Remove(item);
                }
            }
        }
    }
}

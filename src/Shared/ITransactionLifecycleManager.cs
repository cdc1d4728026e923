/*
 * Exposes per-transaction state: the current SmartOrder and Shopper, five UI flags, and
 * Get/Set/Clear triples for the wave barcode, last scanned barcode, last scanned item id and known
 * scanned items. Order and shopper can also be set against a given id, the shopper id being
 * nullable.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ITransactionLifecycleManager : ISavedStateOwner
    {
        bool HideScanCartBackButton { get; set; }

        bool DidAnimateSwipeFirstRow
        {
            get;
            set;
        }

        bool DidShowWifiPopup
        {
            get;
            set;
        }

        bool SplitBill { get; set; }

        bool DidChooseBagsInCurrentOrder
        {
            get;
            set;
        }

        SmartOrder GetSmartOrder();
        void SetSmartOrder(SmartOrder smartOrder);
        /// <summary>
        /// Takes the order id separately from the SmartOrder, unlike SetSmartOrder above.
        /// </summary>
        void SetSmartOrderForId(SmartOrder smartOrder, long orderId);
        void SetShopper(Shopper shopper);
        void SetShopperForId(Shopper shopper, long? shopperId);
        Shopper GetShopper();
        SmartBUConfiguration GetBUConfiguration();
        void SetUserType(LifecycleUserType type);

        string GetScannedWaveBarcode();
        void SetScannedWaveBarcode(string barcode);
        void ClearScannedWaveBarcode();

        string GetLastScannedBarcode();
        void SetLastScannedBarcode(string barcode);
        void ClearLastScannedBarcode();

        long? GetLastScannedItemId();
        void SetLastScannedItemId(long? scannedItemId);
        void ClearLastScannedItemId();

        List<ScannedItem> GetKnownScannedItems();
        void SetKnownScannedItems(List<ScannedItem> knownScannedItems);
        void ClearKnownScannedItems();

        /// <summary>
        /// Two reset entry points, one named for the operator and one general.
        /// </summary>
        void ResetOperator();
        void Reset();
    }
}

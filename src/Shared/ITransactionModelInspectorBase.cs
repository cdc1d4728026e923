/*
 * Repeats the transaction lifecycle manager's five flags and its order, shopper, configuration and
 * scanned-item accessors, without the wave barcode, the per-id setters, SetUserType and the
 * resets, and adds saving and restoring of the known scanned items.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ITransactionModelInspectorBase : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        #region Properties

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

        #endregion Properties

        #region Methods

        SmartOrder GetSmartOrder();
        /// <summary>
        /// SmartOrder setter - API update for the SmartOrder, will update the list
        /// </summary>
        /// <param name="smartOrder"></param>
        void SetSmartOrder(SmartOrder smartOrder);

        Shopper GetShopper();
        void SetShopper(Shopper shopper);

        SmartBUConfiguration GetBUConfiguration();

        /// <summary>
        /// Same Get/Set/Clear shape as the matching members of ITransactionLifecycleManager.
        /// </summary>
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
        /// Pairs with RestoreKnownItemsState: what this writes through the ISerializer, together
        /// with the int flags, must be readable there through the IDeserializer.
        /// </summary>
        void SaveKnownItemsState(ISerializer serializer, int flags);
        void RestoreKnownItemsState(IDeserializer deserializer);
        #endregion Methods
    }
}

/*
 * Shared base for the customer and operator transaction inspectors. It holds the current
 * SmartOrder, the shopper, the configuration taken from the order's store, the known scanned
 * items, and the last scanned barcode and item id; subclasses supply the abstract UI flags.
 * SetSmartOrder drives the lifecycle: the first non-null order calls Initialize, and replacing an
 * order with null calls Clear. OnSaveState and OnRestoreState use one fixed field order.
 * Subclasses extend it by calling base first and appending their own data.
 */
using System.Collections.Generic;

namespace Shared {
    public abstract class TransactionModelInspectorBase : BaseLifecycleModelInspector, ITransactionModelInspectorBase {

        #region Model

        private SmartOrder smartOrder;

        private Shopper shopper;

        private SmartBUConfiguration buConfiguration;

        /// <summary>
        /// Public field as well as accessors; SetKnownScannedItems stores the given reference as
        /// is.
        /// </summary>
        public List<ScannedItem> knownScannedItems;

        public string lastScannedBarcode { get; set; }

        /// <summary>
        /// -1 means no item: GetLastScannedItemId maps -1 to null, and SetLastScannedItemId maps
        /// null to -1. A fresh instance holds 0 until Clear or a set runs.
        /// </summary>
        public long lastScannedItemId { get; set; }


        public abstract bool HideScanCartBackButton { get; set; }

        public abstract bool DidAnimateSwipeFirstRow { get; set; }

        public abstract bool DidShowWifiPopup { get; set; }

        public abstract bool SplitBill { get; set; }
        public abstract bool DidChooseBagsInCurrentOrder { get; set; }

        #endregion

        #region ITransactionModelInspector

        public SmartOrder GetSmartOrder() {
             
            return smartOrder;
        }

        public void SetSmartOrder(SmartOrder smartOrder) {
             
            // null to order: Initialize runs, then the order is assigned. Order to null: Clear
            // wipes shopper, items and scan data. Order to a different order: neither runs, so
            // shopper and scan data carry over. null to null: nothing runs.
            if(this.smartOrder == null && smartOrder != null) {
                // initializing for first time
                Initialize();
            } else if(this.smartOrder != null && smartOrder == null) {
                // new order, clear old transaction model
                Clear();
            }

            this.smartOrder = smartOrder;
            // Recomputed on every set, so it becomes null whenever the order or its store is null.
            buConfiguration = this.smartOrder?.store?.configuration;
        }

        public Shopper GetShopper() {
            return shopper;
        }

        public void SetShopper(Shopper shopper) {
            this.shopper = shopper;
        }

        public SmartBUConfiguration GetBUConfiguration() {
            return buConfiguration;
        }

        public string GetLastScannedBarcode() {
            return lastScannedBarcode;
        }

        public void SetLastScannedBarcode(string barcode) {
            // Null and empty both clear to null, so this method never stores an empty string.
            if (string.IsNullOrEmpty(barcode)) {
                ClearLastScannedBarcode();
                return;
            }
            lastScannedBarcode = barcode;
        }

        public void ClearLastScannedBarcode() {
            lastScannedBarcode = null;
        }

        public long? GetLastScannedItemId() {
            // Example: after SetLastScannedItemId(null) the field is -1 and this returns null;
            // after SetLastScannedItemId(42) it returns 42. An explicit -1 also reads back as
            // null.
            if (lastScannedItemId == -1) {
                return null;
            }
            return lastScannedItemId;
        }

        public void SetLastScannedItemId(long? scannedItemId) {
            if (!scannedItemId.HasValue) {
                lastScannedItemId = -1;
                return;
            }
            lastScannedItemId = scannedItemId.Value;
        }

        public void ClearLastScannedItemId() {
            lastScannedItemId = -1;
        }

        public List<ScannedItem> GetKnownScannedItems() {
            return knownScannedItems;
        }

        public void SetKnownScannedItems(List<ScannedItem> knownScannedItems) {
            this.knownScannedItems = knownScannedItems;
        }

        public void ClearKnownScannedItems() {
            knownScannedItems = null;
        }

        #endregion
      
        #region IBaseLifecycleModelInspector

        /// <summary>
        /// The base reset runs first, then the fields held here; the abstract UI flags are left to
        /// subclasses.
        /// </summary>
        public override void Clear() {
            base.Clear();
             
            smartOrder = null;
            shopper = null;
            buConfiguration = null;
            knownScannedItems = null;
             
            ClearLastScannedBarcode();
            ClearLastScannedItemId();
        }

        #endregion

        #region ISavedStateOwner

        protected override void OnSaveState(ISerializer serializer, int flags) {
             
            // Sequence: order, shopper, configuration, known items, barcode, item id, then the
            // five flags. OnRestoreState reads exactly this sequence, and subclass data follows
            // it.
            serializer.WriteSerializable(smartOrder, flags);
            serializer.WriteSerializable(shopper, flags);
            serializer.WriteSerializable(buConfiguration, flags);
            SaveKnownItemsState(serializer, flags);
             
            serializer.WriteString(lastScannedBarcode);
            serializer.WriteLong(lastScannedItemId);
             
             
            serializer.WriteBoolean(HideScanCartBackButton);
            serializer.WriteBoolean(DidAnimateSwipeFirstRow);
            serializer.WriteBoolean(DidShowWifiPopup);
            serializer.WriteBoolean(SplitBill);
            serializer.WriteBoolean(DidChooseBagsInCurrentOrder);
        }

        protected override void OnRestoreState(IDeserializer deserializer) {
             
            // Fields are assigned directly rather than through SetSmartOrder, so restoring does
            // not trigger Initialize or Clear. The configuration is taken from the stream, not
            // derived again from the order.
            smartOrder = deserializer.ReadDeserializable<SmartOrder>();
            shopper = deserializer.ReadDeserializable<Shopper>();
            buConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
            RestoreKnownItemsState(deserializer);
             
            lastScannedBarcode = deserializer.ReadString();
            // The raw -1 sentinel is saved and restored as is.
            lastScannedItemId = deserializer.ReadLong();
             
            // In the operator subclass these setters discard the value, so only the customer
            // subclass actually restores them.
            HideScanCartBackButton = deserializer.ReadBoolean();
            DidAnimateSwipeFirstRow = deserializer.ReadBoolean();
            DidShowWifiPopup = deserializer.ReadBoolean();
            SplitBill = deserializer.ReadBoolean();
            DidChooseBagsInCurrentOrder = deserializer.ReadBoolean();
        }

        /// <summary>
        /// Public, so known items can be saved on their own; the reading side must call
        /// RestoreKnownItemsState at the matching position in the stream.
        /// </summary>
        public void SaveKnownItemsState(ISerializer serializer, int flags) {
            serializer.WriteSerializableList<ScannedItem>(knownScannedItems, flags);
        }

        public void RestoreKnownItemsState(IDeserializer deserializer) {
            knownScannedItems = deserializer.ReadDeserializableList<ScannedItem>();
        }

        #endregion
    }
}

/*
 * Holds the order chosen for the admin order details: its id, the selected tab and whether an
 * order lookup should run. Setting OrderId notifies both the id and its derived header text. Clear
 * resets the id and the tab but not the lookup flag. All three values are saved and restored in a
 * fixed order.
 */
using System;
using Shared.MivaLin.Model;

namespace Shared
{
    public class SelectedOrderHeaderModelInspector : BaseLifecycleModelInspector, ISelectedOrderHeaderModelInspector
    {
        private long _orderId;

        public long OrderId
        {
            get { return _orderId; }
            set 
            { 
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
                // OrderIdText has no setter, so this is where its change notification comes from.
                RaisePropertyChanged(() => OrderIdText);
            }
        }

        public string OrderIdText
        {
            get { 
                string orderStatus = LanguageUtils.LocalizedString("transactionNumber");
                // Example: id 1234 gives the localized transaction-number label, a space, and then
                // 1234.
                return String.Format("{0} {1}", orderStatus, OrderId); 
            }
        }

        public bool shouldDoOrderLookup { get; set; }
        public AdminOrderDetailsIndex selectedTab { get; set; }

        public override void Clear()
        {
            base.Clear();
            OrderId = 0;
            selectedTab = AdminOrderDetailsIndex.Status;
        }

        #region ISavedStateOwner
        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteLong(_orderId);
            serializer.WriteEnum(selectedTab);
            serializer.WriteBoolean(shouldDoOrderLookup);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            // Restore writes the backing field directly, so no notifications fire for OrderId or
            // OrderIdText.
            _orderId = deserializer.ReadLong();
            selectedTab = deserializer.ReadEnum<AdminOrderDetailsIndex>();
            shouldDoOrderLookup = deserializer.ReadBoolean();
        }
        #endregion
    }
}

/*
 * Holds the store the admin selected: its name, id, ordering-inactive flag and configuration, with
 * change notifications on the first three. Clear resets all four, and save/restore write and read
 * them in the same order.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class SelectedStoreActivityModelInspector: BaseLifecycleModelInspector, ISelectedStoreActivityModelInspector
    {
        private string _storeName;

        public string StoreName
        {
            get => _storeName;
            set
            {
                _storeName = value;
                this.RaisePropertyChanged(() => StoreName);
            }
        }

        private long _storeId;

        public long StoreId
        {
            get => _storeId;
            set
            {
                _storeId = value;
                this.RaisePropertyChanged(() => StoreId);
            }
        }

        private bool _isOrderingInActive;

        public bool IsOrderingInActive
        {
            get => _isOrderingInActive;
            set
            {
                _isOrderingInActive = value;
                this.RaisePropertyChanged(() => IsOrderingInActive);
            }
        }

        public bool IsStoreSelected()
        {
            // Any positive id counts as a selection; 0, the value after Clear, means none.
            return _storeId > 0;
        }


        /// <summary>
        /// Kept without change notifications; it is set and read only through the two methods
        /// below.
        /// </summary>
        private SmartBUConfiguration selectedBUConfiguration;

        public void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration)
        {
            this.selectedBUConfiguration = selectedBUConfiguration;
        }

        public SmartBUConfiguration GetSelectedBUConfiguration()
        {
            return this.selectedBUConfiguration;
        }

        public override void Clear()
        {
            base.Clear();
            // Fields are reset directly, so no notifications are raised.
            _storeName = null;
            _storeId = 0;
            _isOrderingInActive = false;
            this.selectedBUConfiguration = null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // The write order has to match the reads in OnRestoreState.
            serializer.WriteString(_storeName);
            serializer.WriteLong(_storeId);
            serializer.WriteBoolean(_isOrderingInActive);
            serializer.WriteSerializable(selectedBUConfiguration,flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _storeName = deserializer.ReadString();
            _storeId = deserializer.ReadLong();
            _isOrderingInActive = deserializer.ReadBoolean();
            this.selectedBUConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
        }
    }
}

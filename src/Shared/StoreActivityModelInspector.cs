/*
 * Holds the operator's store activities and the subset matching a case-insensitive name search.
 * Setting StoreActivities replaces the filtered list with the full list and leaves the stored
 * search term unchanged. syncStoreWithOrderHeaders recounts one store's open orders from order
 * headers and reassigns the list to notify the view. Clear and the save/restore pair cover both
 * lists and the search term.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class StoreActivityModelInspector: BaseLifecycleModelInspector, IStoreActivityModelInspector
    {
        
        private List<StoreActivity> _storeActivities = new List<StoreActivity>();

        public List<StoreActivity> StoreActivities
        {
            get => _storeActivities;
            set
            {
                _storeActivities = value;
                FilteredStoreActivities = value;
                this.RaisePropertyChanged(() => StoreActivities);
            }
        }

        private List<StoreActivity> _filteredStoreActivities = new List<StoreActivity>();

        public List<StoreActivity> FilteredStoreActivities
        {
            get => _filteredStoreActivities;
            set
            {
                _filteredStoreActivities = value;
                this.RaisePropertyChanged(() => FilteredStoreActivities);
            }
        }

        private string _searchTerm = "";
        public void Filter(string filterBy)
        {
            // A null term is stored as "", so getSearchTerm never returns null.
            _searchTerm = filterBy ?? "";
            if (string.IsNullOrEmpty(filterBy))
            {
                // An empty or null term shows the full list.
                FilteredStoreActivities = StoreActivities;
            }
            else
            {
                var storesToFilter = StoreActivities;
                // Both sides are lowercased, so a term "NORTH" matches a name "North Side".
                FilteredStoreActivities = storesToFilter.Where(sa => sa.store.name.ToLower().Contains(filterBy.ToLower())).ToList();
            }
        }

        public string getSearchTerm()
        {
            return _searchTerm;
        }

        public bool HasStores()
        {
            return _storeActivities != null && _storeActivities.Count > 0;
        }

        public bool HasMultipleStores()
        {
            // True only for more than one activity; a null list gives false through HasStores.
            return HasStores() && _storeActivities.Count > 1;
        }

        public void syncStoreWithOrderHeaders(long storeId,List<OrderHeaderType> orderHeaders)
        {
            if (_storeActivities == null || _storeActivities.Count == 0)
            {
                return;
            }

            // Find returns the first activity with that store id, or null, in which case nothing
            // is updated.
            var item = _storeActivities.Find(sa => sa.store.id == storeId);
            if (item != null)
            {
                var count = 0;
                foreach (var orderHeader in orderHeaders)
                {
                    // Active, Locked, Pending and Validated orders are counted; any other status
                    // is skipped. Example: [Active, Paid, Validated] counts 2.
                    switch (orderHeader.status)
                    {
                        case OrderStatus.Active:
                        case OrderStatus.Locked:
                        case OrderStatus.Pending:
                        case OrderStatus.Validated:
                            count++;
                            break;
                        default:
                            // Inside the foreach, continue moves to the next header, the same
                            // effect as break here.
                            continue;
                    }
                }

                item.orderCounter = new OrderCounter(count);
                // Reassigning the same list runs the setter, which resets the filtered list to the
                // full list and notifies the view.
                StoreActivities = _storeActivities;
            }
            
        }

        public override void Clear()
        {
            // Fields are reset directly, so no notifications are raised.
            base.Clear();
            _filteredStoreActivities =  new List<StoreActivity>();
            _storeActivities = new List<StoreActivity>();
            _searchTerm = "";
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // The write order has to match the reads in OnRestoreState.
            serializer.WriteSerializableList(_storeActivities, flags);
            serializer.WriteSerializableList(_filteredStoreActivities,flags);
            serializer.WriteString(_searchTerm);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _storeActivities = deserializer.ReadDeserializableList<StoreActivity>();
            _filteredStoreActivities = deserializer.ReadDeserializableList<StoreActivity>();
            _searchTerm = deserializer.ReadString();
        }
    }
    
    
}

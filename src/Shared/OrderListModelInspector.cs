/*
 * Holds the admin order list's state: fetched orders, the filtered subset shown, status filter
 * choices, id search text and cart barcode. It raises property-change notifications for the view.
 * Status filters keep orders whose GetFilterStatus category is checked, and the search text then
 * keeps those whose id text contains it. Setting Orders reruns both steps, and single orders can
 * be patched in by id. Clear resets every field, and the save/restore pair writes and reads them
 * in matching order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderListModelInspector: BaseLifecycleModelInspector, IOrderListModelInspector
    {
        
        /// <summary>
        /// The full fetched list, replaced through Orders.
        /// </summary>
        private List<OrderHeaderType> _orders = new List<OrderHeaderType>();

        /// <summary>
        /// Written by the scan screen, read when the order list fetches; it raises no notification.
        /// </summary>
        public string cartBarcode { get; set; }

        public List<OrderHeaderType> Orders
        {
            get => _orders;
            set
            {
                _orders = value;
                // New orders go through the current status filters and search text before the view
                // is notified.
                filterOrders();
                this.RaisePropertyChanged(() => Orders);
            }
        }

        void filterOrders()
        {
            Filter(_filterList);
            // Reapplies the search text to the status-filtered list; an empty text keeps every
            // order, since every string contains "".
            FilteredOrderes = _filteredOrders.Where(sa => sa.id.ToString().Contains(filterText.ToLower())).ToList();
        }

        public void SyncOrderHeadersWithOrder(SmartOrder order)
        {
            var orders = _orders;
            // With no orders loaded there is nothing to patch.
            if (orders == null || orders.Count == 0)
            {
                return;
            }

            if (order != null)
            {
                if (orders != null && orders.Count > 0)
                {
                    var id = order.id;
                    // Replaces the first header with the same id by one built from the order.
                    for (var i = 0; i < orders.Count; i++)
                    {
                        if (orders[i].id == id)
                        {
                            orders[i] = new OrderHeaderType(order);
                            break;
                        }
                    }

                    // The filtered list is patched as well. When no status filter is checked it is
                    // the same list object as the orders, so the entry is just replaced a second
                    // time.
                    var filteredOrders = FilteredOrderes;
                    if (filteredOrders != null && filteredOrders.Count > 0)
                    {
                        id = order.id;
                        for (var i = 0; i < filteredOrders.Count; i++)
                        {
                            if (filteredOrders[i].id == id)
                            {
                                filteredOrders[i] = new OrderHeaderType(order);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Message shown for an empty result, set by the FilteredOrderes setter.
        /// </summary>
        private string _emptyListString = "";
        
        public string emptyListString
        {
            get => _emptyListString;
            set
            {
                _emptyListString = value;
                this.RaisePropertyChanged(() => emptyListString);
            }
        }

        private List<OrderHeaderType> _filteredOrders = new List<OrderHeaderType>();

        /// <summary>
        /// The setter notifies for both this list and OrderCount, and sets the localized
        /// "noOrdersFound" message when the new list has 0 entries.
        /// </summary>
        public List<OrderHeaderType> FilteredOrderes
        {
            get => _filteredOrders;
            set
            {
                _filteredOrders = value;
                this.RaisePropertyChanged(() => FilteredOrderes);
                this.RaisePropertyChanged(() => OrderCount);
                emptyListString = value.Count == 0 ? LanguageUtils.LocalizedString("noOrdersFound") : "";
            }
        }

        /// <summary>
        /// Starts empty, so the first Filter(string) call passes the prefix check and narrows
        /// directly.
        /// </summary>
        private string filterText = "";

        private List<OrderFilter> _filterList = new List<OrderFilter>();
        public List<OrderFilter> FilterList
        {
            get => _filterList;
            set
            {
                _filterList = value;
                this.RaisePropertyChanged(() => FilterList);
            }
        }
        /// <summary>
        /// Narrowing from the current results only works while text grows. When it does not extend
        /// the previous text, the status filter is reapplied first to bring back orders the previous
        /// text had removed.
        /// </summary>
        public void Filter(string filterBy)
        {
            // Example: previous "12" and new "123" narrows the current results. Previous "12" and
            // new "13" reapplies the status filter first, then narrows.
            if (!filterBy.StartsWith(this.filterText, StringComparison.Ordinal))
            {
                Filter(_filterList);
            }
            filterText = filterBy;
            // An empty text leaves the status-filtered list as it is.
            if (String.IsNullOrEmpty(filterBy))
            {
                return;
            }
            // Matches the digits anywhere in the id: "23" keeps order 1234.
            FilteredOrderes = FilteredOrderes.Where(sa => sa.id.ToString().Contains(filterBy.ToLower())).ToList();

        }

        public string getSearchTerm()
        {
            return filterText;
        }

        public void Filter(List<OrderFilter> orderFilters)
        {
            // The stored list is the one reapplied later by filterOrders and Filter(string).
            _filterList = orderFilters;
            var filterOptions = new List<OrderFilterStatus>();
            foreach (var filter in orderFilters)
            {
                if (filter.IsChecked)
                {
                    filterOptions.Add(filter.Status);
                }
            }

            // Example: 2 of 5 checked gives true; 0 or 5 checked gives false, and the view model
            // then applies the default filters again on its next create.
            isFilterOptionSelected = filterOptions.Count > 0 && filterOptions.Count < orderFilters.Count;
            
            // None checked shows every order. All checked also keeps every order whose category is
            // among the filter statuses.
            if (filterOptions.Count == 0)
            {
                FilteredOrderes = Orders;
            }
            else
            {
                var newOrderHeaders = new List<OrderHeaderType>();
                foreach (var order in Orders)
                {
                    // Each order's category is computed again on every filter pass.
                    if (filterOptions.Contains(order.GetFilterStatus()))
                    {
                        newOrderHeaders.Add(order);
                    }
                }

                FilteredOrderes = newOrderHeaders;
            }

        }

        public int OrderCount
        {
            get
            {
                // When filtering removed orders, the count is the filtered size; otherwise only
                // headers with isActive set are counted. Example: 10 orders with none removed and
                // 4 active gives 4; a filter leaving 3 gives 3.
                if (IsFiltered)
                {
                    return FilteredOrderes.Count;
                }

                int count = 0;
                foreach (var orderHeaderType in FilteredOrderes)
                {
                    if (orderHeaderType.isActive)
                    {
                        count ++;
                    }
                }
                return count;
            }
        }
        
        private bool _isFilterOptionSelected = false;

        public bool isFilterOptionSelected    
        {
            get => _isFilterOptionSelected;
            set
            {
                _isFilterOptionSelected = value;
                this.RaisePropertyChanged(() => isFilterOptionSelected);
            }
        } 
        
        private bool _isCartFilterSelected = false;

        public bool isCartFilterSelected    
        {
            get => _isCartFilterSelected;
            set
            {
                _isCartFilterSelected = value;
                this.RaisePropertyChanged(() => isCartFilterSelected);
            }
        }       
        
        /// <summary>
        /// Compares counts, not list identity: equal sizes count as unfiltered.
        /// </summary>
        public bool IsFiltered => !(this.Orders.Count == this.FilteredOrderes.Count);

        public override void Clear()
        {
            base.Clear();
            // Fields are written directly here, so no property-change notifications are raised.
            _orders = new List<OrderHeaderType>();
            _emptyListString = "";
            _filteredOrders = new List<OrderHeaderType>();
            filterText = "";
            _filterList = new List<OrderFilter>();
            _isFilterOptionSelected = false;
            _isCartFilterSelected = false;
            this.cartBarcode = null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // The write order has to match the reads in OnRestoreState.
            serializer.WriteSerializableList(_orders, flags);
            serializer.WriteString(_emptyListString);
            serializer.WriteSerializableList(_filteredOrders, flags);
            serializer.WriteString(filterText);
            serializer.WriteSerializableList(_filterList, flags);
            serializer.WriteBoolean(_isFilterOptionSelected);
            serializer.WriteBoolean(_isCartFilterSelected);
            serializer.WriteString(this.cartBarcode);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _orders = deserializer.ReadDeserializableList<OrderHeaderType>();
            _emptyListString = deserializer.ReadString();
            _filteredOrders = deserializer.ReadDeserializableList<OrderHeaderType>();
            filterText = deserializer.ReadString();
            _filterList = deserializer.ReadDeserializableList<OrderFilter>();
            _isFilterOptionSelected = deserializer.ReadBoolean();
            _isCartFilterSelected = deserializer.ReadBoolean();
            this.cartBarcode = deserializer.ReadString();
        }
    }
}

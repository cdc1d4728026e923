/*
 * Lifecycle model for the order list. It holds raw orders and a read-only filtered list, filter
 * options, a search term, a cart filter flag and cart barcode, empty-list text and a count.
 * Filtering takes either a text or a list of filters.
 */
using System.Collections.Generic;

namespace Shared
{
	public interface IOrderListModelInspector : IBaseLifecycleModelInspector
	{
		List<OrderHeaderType> Orders { get; set; }
		List<OrderHeaderType> FilteredOrderes { get; }
		List<OrderFilter> FilterList { get; set; }
		void Filter(string filterBy);
		void Filter(List<OrderFilter> orderFilters);
		string getSearchTerm();
		bool IsFiltered { get; }
		bool isFilterOptionSelected { get; }
		bool isCartFilterSelected { get; set; }
		string emptyListString { get; set; }
		int OrderCount { get; }
		string cartBarcode { get; set; }
		/// <summary>
		/// Takes a full SmartOrder to bring the stored order headers in line with it.
		/// </summary>
		void SyncOrderHeadersWithOrder(SmartOrder order);
	}
}

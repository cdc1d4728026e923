/*
 * Supplies the list of order filters.
 */
using System.Collections.Generic;

namespace Shared
{
	public interface IOrderFilterViewDataSource
	{
		List<OrderFilter> GetFilters();
	}
}

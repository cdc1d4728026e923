/*
 * Exposes a settable StoreActivities list beside a get-only FilteredStoreActivities, with Filter
 * taking a string and getSearchTerm returning one.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IStoreActivityModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<StoreActivity> StoreActivities { get; set; }
        List<StoreActivity> FilteredStoreActivities { get; }

        void Filter(string filterBy);
        string getSearchTerm();
        bool HasStores();
        bool HasMultipleStores();
        void syncStoreWithOrderHeaders(long storeId, List<OrderHeaderType> orderHeaders);
    }
}

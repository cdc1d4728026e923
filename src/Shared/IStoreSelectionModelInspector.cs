/*
 * Tracks the store list and the selected store by both name and id, plus a SmartBUConfiguration
 * through a setter and getter; ClearSelectedStore is the separate clearing call.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IStoreSelectionModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<Store> Stores { get; set; }
        string selectedStoreName { get; set; }
        long selectedStoreId { get; set; }
        void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration);
        SmartBUConfiguration GetSelectedBUConfiguration();
        void ClearSelectedStore();
    }
}

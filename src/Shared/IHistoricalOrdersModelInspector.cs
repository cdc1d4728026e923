/*
 * Lifecycle model contract that holds a settable list of historical SmartOrder objects.
 */
namespace Shared {
    using System.Collections.Generic;
    using Shared.MivaLin;

    public interface IHistoricalOrdersModelInspector : IBaseLifecycleModelInspector {
        List<SmartOrder> HistoricalOrders { get; set; }        
    }
}

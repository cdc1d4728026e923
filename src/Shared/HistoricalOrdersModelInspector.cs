/*
 * Holds the list of historical orders as an observable property. It saves and restores that list,
 * followed by the selected historical order inspector's state. Because that inspector's state is
 * nested inside this one's, both must be written and read in the same order.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;

namespace Shared
{
    public class HistoricalOrdersModelInspector : BaseLifecycleModelInspector, IHistoricalOrdersModelInspector
    {
        List<SmartOrder> _historicalOrders;

        public List<SmartOrder> HistoricalOrders
        {
            get { return _historicalOrders; }
            set
            {
                _historicalOrders = value;
                RaisePropertyChanged(() => HistoricalOrders);
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Clear writes the field directly, so no property-changed notification is raised for
            // HistoricalOrders.
            _historicalOrders = null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializableList(_historicalOrders, flags);
            // The selected-order inspector's state comes right after the list, and OnRestoreState
            // reads it back in the same position.
            SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>().SaveState(serializer, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _historicalOrders = deserializer.ReadDeserializableList<SmartOrder>();
            SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>().RestoreState(deserializer);
        }
    }
}

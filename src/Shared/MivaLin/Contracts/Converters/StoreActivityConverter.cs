/*
 * Converts store activity contracts into StoreActivity objects, each pairing a converted store
 * with converted order counter data. Each instance creates its store and counter converters once
 * and reuses them across calls, and the StoreConverter in turn holds its own chain of
 * sub-converters.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class StoreActivityConverter
    {
        StoreConverter storeConverter;
        OrderCounterConverter orderCounterConverter;

        public StoreActivityConverter()
        {
            storeConverter = new StoreConverter();
            orderCounterConverter = new OrderCounterConverter();
        }

        public List<StoreActivity> Convert(List<StoreActivityContract> storeActivityContracts)
        {
            // A null list gives null; null contracts convert to null and are left out.
            if (storeActivityContracts == null)
            {
                return null;
            }
            var storeActivities = new List<StoreActivity>();
            foreach (var storeActivityContract in storeActivityContracts)
            {
                StoreActivity newStoreActivityType = Convert(storeActivityContract);
                if (newStoreActivityType != null)
                {
                    storeActivities.Add(newStoreActivityType);
                }
            }
            return storeActivities;
        }

        public StoreActivity Convert(StoreActivityContract storeActivityContract)
        {
            if (storeActivityContract == null)
            {
                return null;
            }
            // Nested nulls are not filtered here: a null store or counter contract becomes null
            // inside the StoreActivity.
            return new StoreActivity(storeConverter.Convert(storeActivityContract.store),
                                    orderCounterConverter.Convert(storeActivityContract.orderCounter));
        }
    }
}

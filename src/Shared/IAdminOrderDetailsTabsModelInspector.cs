/*
 * Holds the scanned items and intervention results for the admin order tabs, plus a sorted item
 * list that SortItems orders by a submenu type.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IAdminOrderDetailsTabsModelInspector
    {
        List<ScannedItem> ScannedItems { get; set; }

        List<AbstractInterventionResult> InterventionResults { get; set; }

        List<ScannedItem> SortedScannedItems { get; }

        void SortItems(ProductsFloatingSubmenuType type);

        void Clear();
    }
}

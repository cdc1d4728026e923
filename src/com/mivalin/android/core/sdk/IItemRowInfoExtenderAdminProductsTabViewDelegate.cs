/*
 * Fills an admin products tab row from a ScannedItem through Initilize.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface IItemRowInfoExtenderAdminProductsTabViewDelegate
    {
        void Initilize(IAdminProductsTabItemInfoExtenderRow row, ScannedItem scannedItem);

    }
}

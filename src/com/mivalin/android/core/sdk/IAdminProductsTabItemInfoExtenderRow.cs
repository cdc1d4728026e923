/*
 * Item info row for the admin products tab; it adds a per-unit TextView to the base row's members.
 */
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public interface IAdminProductsTabItemInfoExtenderRow : IItemInfoExtenderRow 
    {
        TextView getPerUnitTextView();
    }
}

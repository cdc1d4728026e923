/*
 * Row contract that exposes an extra-info TextView, an optional text color, where null means no
 * color is given, and whether that label is hidden.
 */
using Android.Graphics;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public interface IItemInfoExtenderRow
    {
        TextView getExtraInfoTextView();
        Color? getExtraInfoTextColor();
        bool isExtraInfoLabelHidden();
    }
}

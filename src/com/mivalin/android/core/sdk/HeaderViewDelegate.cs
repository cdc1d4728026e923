using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Supplies the look of a screen header: separators, back button type, title type, gravity and
    /// resource names.
    /// </summary>
    public interface HeaderViewDelegate
    {
        bool ShouldShowSeparators();
        HeaderViewType GetBackButtonViewType();
        HeaderViewTitleType GetTitleType();
        string GetBackControlResource();
        string GetMenuControlResource();
        GravityFlags GetTitleGravity();
    }

    /// <summary>
    /// Selects whether the back control is drawn as an image or as text.
    /// </summary>
    public enum HeaderViewType
    {
        IMAGE,TEXT,
        // Names other screens use: a back control given as a text key, a menu or drawable button.
        Back = TEXT, Menu = IMAGE, DrawableButton = IMAGE
    }

    /// <summary>
    /// Currency titles bind through SmartCurrencyTextView rather than TextView; None shows no
    /// title.
    /// </summary>
    public enum HeaderViewTitleType
    {
        Text,
        Currency,
        None,
        // Names other screens use: a bound text, the amount label, an icon without a title.
        DynamicText = Text, Label = Currency, Icon = None
    }
}

/*
 * Configures the samples screen header: a back-type control whose resource is "back", or "cancel"
 * while isEditMode is set, a "menuDots" menu control, a centered text title and no separators. The
 * activity keeps isEditMode in sync and calls RefreshBackButton after each change.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Webkit;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;

namespace com.mivalin.android.Sampling
{
    public class SamplingItemSamplesViewHeaderDelegate : HeaderViewDelegate
    {

        public bool isEditMode = false;

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public HeaderViewType GetBackButtonViewType()
        {
            return HeaderViewType.Back;
        }

        /// <summary>
        /// Read on each header refresh, so the label follows the current isEditMode value.
        /// </summary>
        public string GetBackControlResource()
        {
            if (this.isEditMode)
            {
                return "cancel";
            }

            return "back";
        }

        public string GetMenuControlResource()
        {
            return "menuDots";
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public HeaderViewTitleType GetTitleType()
        {
            return HeaderViewTitleType.Text;
        }
    }
}

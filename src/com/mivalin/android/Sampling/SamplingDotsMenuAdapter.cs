/*
 * Dots-menu adapter for sampling screens. It builds the ResetWeight row itself with a localized
 * title and the reset-scale icon, and hands every other component to the base DotsMenuAdapter's
 * GetView.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using static com.mivalin.android.core.sdk.DotsMenuAdapter;
using DotsMenuComponent = Shared.DotsMenuComponent;
using Shared;
using System.Collections.Generic;
using Android.Runtime;

namespace com.mivalin.android.Sampling 
{
    public class SamplingDotsMenuAdapter : DotsMenuAdapter
    {
        public SamplingDotsMenuAdapter(List<DotsMenuComponent> componnents, Context context) : base(componnents, context)
        {

        }

		public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var componnet = componnentLists[position];

            Drawable icon;
            string title;

            // On the ResetWeight path a row is built by GetRowLayout each time, and convertView is
            // not reused.
            var item = GetRowLayout(parent);
            TextView titleTextView = item.FindViewById<TextView>(Resource.Id.titleTextView);
            ImageView iconImageView = item.FindViewById<ImageView>(Resource.Id.iconImageView);

            // Only ResetWeight is handled here. The default branch returns the base row before any
            // tinting below runs.
            switch (componnet)
            {
                case DotsMenuComponent.ResetWeight:
                    title = Shared.LanguageUtils.LocalizedString("samplingScaleResetWeight");
                    icon = ContextCompat.GetDrawable(item.Context, Resource.Drawable.ic_reset_scale);
                    break;
                default:
                    return base.GetView(position, convertView, parent);
            }
            // With no delegate the row counts as enabled. Otherwise the delegate's ShouldDoAction
            // decides.
            var shouldDoAction = menuDelegate == null || menuDelegate.ShouldDoAction(componnet);
            // One color tints both the title and the icon: the enable color when the action is
            // allowed, GrayedOut otherwise.
            Android.Graphics.Color iconColor = new Android.Graphics.Color(ContextCompat.GetColor(item.Context, shouldDoAction ? Resource.Color.dotsMenuEnableColor : Resource.Color.GrayedOut));
            titleTextView.SetTextColor(iconColor);
            iconImageView.SetColorFilter(iconColor, PorterDuff.Mode.SrcAtop);


            titleTextView.Text = title;
            iconImageView.SetImageDrawable(icon);

            return item;
        }
    }
}

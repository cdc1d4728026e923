/*
 * Backs a list-style dots menu. Each DotsMenuComponent in the list becomes a row with a localized
 * title and a drawable, tinted normally or grayed out depending on menuDelegate. Clicks enter
 * through OnItemClick, pass through the RecyclerClickListener built in the constructor, and reach
 * onRowClick, which checks menuDelegate again before raising RowClicked. The component list is the
 * only data source; setComponents swaps it and asks the list to redraw.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk.tools;
using Java.Lang;
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public class DotsMenuAdapter : BaseAdapter, AdapterView.IOnItemClickListener
    {

        /// <summary>
        /// Raised with the clicked component, only for rows the delegate allows.
        /// </summary>
        public EventHandler<DotsMenuComponent> RowClicked { get; set; }
        /// <summary>
        /// Optional; when null every row is drawn enabled and every click is forwarded.
        /// </summary>
        public IDotsMenuDelegate menuDelegate { get; set; }

        /// <summary>
        /// Positions in Count, GetItem, GetView and onRowClick all index this list, so replacing it
        /// must be followed by NotifyDataSetChanged, as setComponents does.
        /// </summary>
        protected List<DotsMenuComponent> componnentLists;

        private LayoutInflater mInflater;
        private IClickListener clickListener;

        public DotsMenuAdapter(List<DotsMenuComponent> componnents, Android.Content.Context context)
        {
            componnentLists = componnents;
            mInflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            // onRowClick is wrapped here so that every click arrives through clickListener rather
            // than directly.
            clickListener = new RecyclerClickListener(onRowClick);
        }

        public void setComponents(List<DotsMenuComponent> components)
        {
            componnentLists = components;
            NotifyDataSetChanged();
        }

        public override int Count => componnentLists.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            var component = componnentLists[position];
            // Wraps the C# value in a Java object because the adapter API returns
            // Java.Lang.Object.
            return new JavaObjectWrapper<DotsMenuComponent> { Obj = component };
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so they change whenever the list is replaced.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var component = componnentLists[position];
            string title;
            Android.Graphics.Drawables.Drawable icon;

            // A new row is inflated on every call; convertView is not reused.
            View row = GetRowLayout(parent);
            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);
            ImageView iconImageView = row.FindViewById<ImageView>(Resource.Id.iconImageView);
            
            switch (component)
            {
                case DotsMenuComponent.Rescan:
                    {
                        title = LanguageUtils.LocalizedString("rescan");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.barcode_scan_black);
                        break;
                    }
                case DotsMenuComponent.Unlock:
                    {
                        title = LanguageUtils.LocalizedString("unlock");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.ic_unlock);

                        break;
                    }
                case DotsMenuComponent.Override:
                    {
                        title = LanguageUtils.LocalizedString("override");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.push);
                        break;
                    }
                case DotsMenuComponent.RePostOrder:
                    {
                        title = LanguageUtils.LocalizedString("post");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.ic_post);
                        break;
                    }
                case DotsMenuComponent.SwapDevice:
                    {
                        title = LanguageUtils.LocalizedString("swapDevice");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.SwapDeviceIcon);
                        break;
                    }
                case DotsMenuComponent.EditOrder:
                    {
                        title = LanguageUtils.LocalizedString("editOrder");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.EditOrderIcon);
                        break;
                    }
                case DotsMenuComponent.EditList:
                    {
                        title = LanguageUtils.LocalizedString("dotsMenuEditList");
                        icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.EditOrderIcon);
                        break;
                    }
                // A component without a case gets an empty title and no icon.
                default:
                    {
                        title = "";
                        icon = null;
                        break;
                    }
            }

            // The same delegate check guards onRowClick, so a grayed-out row also raises no
            // RowClicked.
            if (menuDelegate == null || menuDelegate.ShouldDoAction(component))
            {
                var tint = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.dotsMenuEnableColor));
                titleTextView.SetTextColor(tint);
                // SrcAtop paints the tint over the icon's opaque pixels, recoloring it while
                // keeping its shape.
                iconImageView.SetColorFilter(tint, Android.Graphics.PorterDuff.Mode.SrcAtop);
            }
            else
            {
                var tint = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.GrayedOut));
                titleTextView.SetTextColor(tint);
                iconImageView.SetColorFilter(tint, Android.Graphics.PorterDuff.Mode.SrcAtop);
            }


            titleTextView.Text = title;
            iconImageView.SetImageDrawable(icon);

            return row;
        }

        /// <summary>
        /// Subclasses can supply another layout; GetView relies on it containing views with the ids
        /// titleTextView and iconImageView.
        /// </summary>
        protected virtual View GetRowLayout(ViewGroup parent)
        {
            return mInflater.Inflate(Resource.Layout.adminDotsMenuCell, parent, false);
        }

        private void onRowClick(View view, int position)
        {
            var component = componnentLists[position];

            if (menuDelegate == null || menuDelegate.ShouldDoAction(component))
            {
                RowClicked?.Invoke(this, component);
            }
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // Hands the click to the listener built around onRowClick, through its onSafeClick
            // entry.
            clickListener.onSafeClick(view, position);
        }

    }
}

/*
 * Holds the views of one linked item row, the item image and name, and forwards taps on the row to
 * an optional click listener with the row's adapter position. As an IItemInfoExtenderRow it also
 * gives access to an extra-info label, that label's colour and whether it is hidden.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{

    public class LinkedItemViewHolder:RecyclerView.ViewHolder,View.IOnClickListener,IItemInfoExtenderRow
    {
        public ConstraintLayout itemRowConstraintLayout;
        public ImageView itemImageView;
        public TextView itemNameTextView;

        private IClickListener clickListener;

        public LinkedItemViewHolder (View itemView,IClickListener clickListener=null):base(itemView)
        {
            this.clickListener = clickListener;
            itemRowConstraintLayout = ItemView.FindViewById<ConstraintLayout>(Resource.Id.itemRowConstraintLayout);
            itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImage);
            itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
            itemRowConstraintLayout.SetOnClickListener(this);
            overrideFonts();
        }

        /// <summary>
        /// Looked up on each call inside the row container; the result is null when the layout has
        /// no such view.
        /// </summary>
        public TextView getExtraInfoTextView()
        {
            return itemRowConstraintLayout.FindViewById<TextView>(Resource.Id.extraInfoTextView);
        }

        /// <summary>
        /// Always returns a value, read from the row colour resource through the row's context.
        /// </summary>
        public Color? getExtraInfoTextColor()
        {
            return new Color(ContextCompat.GetColor(itemRowConstraintLayout.Context, Resource.Color.itemRowExtraInfoLabelTextColor));
        }

        /// <summary>
        /// Always true for this row type, whatever the other two members return.
        /// </summary>
        public bool isExtraInfoLabelHidden()
        {
            return true;
        }

        public void OnClick(View v)
        {
            clickListener?.onSafeClick(v,AdapterPosition);
            
        }

        void overrideFonts()
        {
            List<Android.Views.View> views = new List<Android.Views.View>
            {
                itemNameTextView
            };

            // The name is the only label, and it gets the font chosen by the true flag.
            FontsManager.Instance.overrideFonts(views, true);
        }
    }
}

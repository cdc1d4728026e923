/*
 * Row holder for a guessed item or category. It caches the action button, name, quantity and image
 * views from the row_guessed_item layout. OnClick passes the view and the current adapter position
 * to the listener when one is set.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    class GuessedItemViewHolder : RowViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        /// <summary>
        /// Read by the adapter's OnCreateRow to inflate rows of this type.
        /// </summary>
        public static readonly int layhoutResource = Resource.Layout.row_guessed_item;
        public ImageView addRemoveButton { get; set; }
        public TextView itemName { get; set; }
        public TextView itemQuantity { get; set; }
        public ImageView itemImage { get; set; }

        public GuessedItemViewHolder (View itemView, IClickListener listener) : base(itemView)
        {
            addRemoveButton = itemView.FindViewById<ImageView>(Resource.Id.addRemoveButton);
            itemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
            itemQuantity = itemView.FindViewById<TextView>(Resource.Id.itemQuantity);
            itemImage = itemView.FindViewById<ImageView>(Resource.Id.itemImage);

            clickListener = listener;
        }

        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                clickListener.OnClick(v, base.AdapterPosition);
            }
        }
    }
}

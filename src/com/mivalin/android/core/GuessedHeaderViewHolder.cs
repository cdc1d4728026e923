/*
 * Caches the name and separator views of a header row built from the row_header_guessed_item
 * layout, and passes clicks on to a listener together with the row's adapter position.
 */
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using static Android.Views.View;

namespace com.mivalin.android.core
{
    class GuessedHeaderViewHolder : HeaderViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal TextView itemName;
        internal View separatorView;
        public static readonly int layhoutResource = Resource.Layout.row_header_guessed_item;
        public GuessedHeaderViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            itemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
            separatorView = itemView.FindViewById<View>(Resource.Id.separatorView);
            clickListener = listener;
        }
        /// <summary>
        /// A null listener makes clicks do nothing. Otherwise the listener gets the clicked view
        /// and the holder's current AdapterPosition.
        /// </summary>
        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                clickListener.OnClick(v, AdapterPosition);
            }
        }
    }
}

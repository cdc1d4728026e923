/*
 * Holds the image and name views of one recommended-item row, looking them up once when the row
 * view is created, and fills them from a GuessedItem each time the row is bound. Only the name
 * view gets the FontsManager override.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using Shared;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public class RecommendedItemViewHolder : RecyclerView.ViewHolder
    {
        ImageView itemImageView;
        TextView itemNameTextView;

        public RecommendedItemViewHolder(View itemView) : base(itemView)
        {
            itemImageView =  itemView.FindViewById<ImageView>(Resource.Id.itemImageView);
            itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.itemNameTextView);
            overrideFonts();
        }

        void overrideFonts()
        {
            List<View> viewsToResize = new List<View>()
            {
                itemNameTextView
            };
            FontsManager.Instance.overrideFonts(viewsToResize, true);
        }

        /// <summary>
        /// Called by RecommendedItemsPopupRecyclerAdapter on every bind; a new
        /// ImageViewItemAssociator is created for each call.
        /// </summary>
        public void SetItem(GuessedItem guessedItem)
        {
            ImageViewItemAssociator itemAssociator = new ImageViewItemAssociator();
            itemAssociator.associate(itemImageView, guessedItem);
            itemNameTextView.Text = guessedItem.description;
        }
    }
}

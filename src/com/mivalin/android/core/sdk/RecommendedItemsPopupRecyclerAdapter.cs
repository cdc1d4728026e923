/*
 * Recycler adapter that inflates one row per GuessedItem and fills it through
 * RecommendedItemViewHolder.SetItem; it has no click handling.
 */
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Shared;
using Android.Views;

namespace com.mivalin.android.core.sdk
{
    public class RecommendedItemsPopupRecyclerAdapter : RecyclerView.Adapter
    {
        List<GuessedItem> guessedItems;
        public RecommendedItemsPopupRecyclerAdapter(List<GuessedItem> guessedItems)
        {
            this.guessedItems = guessedItems;
        }

        public override int ItemCount
        {
            get
            {
                // The list must not be null; a null list throws here when the recycler asks for
                // the count.
                return this.guessedItems.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder creates only RecommendedItemViewHolder
            // instances.
            GuessedItem guessedItem = guessedItems[position];
            (holder as RecommendedItemViewHolder).SetItem(guessedItem);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new RecommendedItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recommended_items_poup_row, parent, false));
        }
    }
}

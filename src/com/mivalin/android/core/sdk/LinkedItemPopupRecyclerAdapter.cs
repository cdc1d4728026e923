/*
 * Recycler adapter that shows each LinkedItem as a row with an image, its description text and any
 * extra content added by a resolved IItemRowInfoExtenderGeneralViewDelegate. The click listener
 * given to the constructor is passed to every LinkedItemViewHolder it creates; the adapter does
 * not dispatch clicks itself.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class LinkedItemPopupRecyclerAdapter : RecyclerView.Adapter
    {
        List<LinkedItem> items;
        IClickListener onItemSelected;

        public LinkedItemPopupRecyclerAdapter (List<LinkedItem> items, IClickListener onItemSelected = null)
        {
            this.items = items;
            this.onItemSelected = onItemSelected;
        }

        public override int ItemCount
        {
            get {
                // A null list reports zero rows, so OnBindViewHolder is never asked to index into
                // it.
                if (items != null) {
                    return items.Count;
                }
                return 0;
            }
        }

        public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
        {
            LinkedItem item = items [position];
            LinkedItemViewHolder listingViewHolder = holder as LinkedItemViewHolder;
            ImageViewItemAssociator itemAssociator = new ImageViewItemAssociator ();
            itemAssociator.associate (listingViewHolder.itemImageView, item);

            listingViewHolder.itemNameTextView.Text = item.description;
            // The null-conditional call skips row extension when GetInstance returns null.
            SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>()?.Initilize(listingViewHolder, items[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            return new LinkedItemViewHolder (
                LayoutInflater.From (parent.Context).Inflate (
                    Resource.Layout.popup_linked_item_row, parent, false), onItemSelected);
        }
    }
}

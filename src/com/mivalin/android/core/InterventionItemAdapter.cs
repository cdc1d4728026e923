/*
 * Shows a list of scanned items as RecyclerView rows. Each row inflates the intervention base
 * cell, and binding fills its holder with the item's converted name, a localized quantity line and
 * an icon. The adapter reads the list it was given directly and never calls a notify method
 * itself.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Support.V7.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using Android.Views;

namespace com.mivalin.android.core
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class InterventionItemAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Public so that InterventionRVViewHolder can read it back; that holder hands this same
        /// list to the owner's removal callback.
        /// </summary>
        public List<ScannedItem> items;

        public InterventionItemAdapter(List<ScannedItem> items)
        {
            this.items = items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View vCell = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.interventionBaseCell, parent, false);
            return new InterventionItemViewHolder(vCell);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // OnCreateViewHolder here only creates InterventionItemViewHolder, so this as-cast
            // finds that type.
            InterventionItemViewHolder viewHolder = holder as InterventionItemViewHolder;

            viewHolder.text.Text = new ItemNameConverter().Convert(items[position].item);
            int quantity = items[position].quantity;
            // Picks a resource key rather than text. With quantity 3 the key is multiUnits and the
            // localized format gets 3 as argument 0. A quantity of 1, 0 or below takes singleUnit.
            string quantityString = quantity > 1 ? "multiUnits" : "singleUnit";
            quantityString = string.Format(LanguageUtils.LocalizedString(quantityString), quantity);
            viewHolder.descriptionText.Text = quantityString;
            new com.mivalin.android.core.sdk.ImageViewItemAssociator().associate(viewHolder.icon, items[position].item);
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }
    }

    public class InterventionItemViewHolder : RecyclerView.ViewHolder
    {
        internal ImageView icon;
        internal TextView text;
        internal TextView descriptionText;

        /// <summary>
        /// Looks up the three views once, so each bind only sets their contents.
        /// </summary>
        public InterventionItemViewHolder(View itemView) : base(itemView)
        {
            icon = itemView.FindViewById<ImageView>(Resource.Id.interventionIcon);
            text = itemView.FindViewById<TextView>(Resource.Id.interventionTitle);
            descriptionText = itemView.FindViewById<TextView>(Resource.Id.interventionSubTitle);
        }
    }
}

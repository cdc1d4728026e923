/*
 * Lists cart rows for a validation step in a RecyclerView. Each row uses the multiple carts
 * instruction layout and a row holder that hides the remove button and the cart ID container.
 * Assigning Carts replaces the list and refreshes the whole view, and binding passes each row and
 * its position to the base holder's populateViews.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class MultipleCartsValidationRecyclerAdapter: RecyclerView.Adapter, IMultipleCartsListSource
    {
        private List<MultipleCartsRow> _carts = new List<MultipleCartsRow>();
        /// <summary>
        /// Only assigning a new list calls NotifyDataSetChanged; edits made inside the current list
        /// do not refresh the view.
        /// </summary>
        public List<MultipleCartsRow> Carts
        {
            get {return _carts;}
            set 
            {
                _carts = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// A null list counts as zero rows.
        /// </summary>
        public override int ItemCount => Carts?.Count ?? 0;

        private class MultipleCartValidationRowHolder : MultipleCartsRowHolder
        {
            public MultipleCartValidationRowHolder(View itemView) : base(itemView)
            {
            }

            /// <summary>
            /// Hides both controls for every row, whatever the row holds.
            /// </summary>
            protected override void setExtraUI(MultipleCartsRow row)
            {
                removeButton.Visibility = ViewStates.Gone;
                cartIdContainer.Visibility = ViewStates.Gone;
            }

            private void setColors(bool highlight)
            {
                var colorResource = highlight ? Resource.Color.MultipleCartsRowHighlightColor : Resource.Color.MultipleCartsRowRegularColor;
                Color color = new Color(ContextCompat.GetColor(backgroundView.Context, colorResource));

                cartImage.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
                (backgroundView.Background as GradientDrawable)?.SetStroke(2, color);
                (cartIdContainer.Background as GradientDrawable)?.SetStroke(2, color);

                checkmarkImage.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
                rowNumber.SetTextColor(color);
            }
        }

        /// <summary>
        /// The row is taken from Carts by position, so Carts must not shrink between the count and
        /// the bind.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MultipleCartsRowHolder viewHolder = holder as MultipleCartsRowHolder;
            var row = Carts[position];
            viewHolder.populateViews(row, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View vCell = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.multiple_carts_instruction_row, parent, false);
            return new MultipleCartValidationRowHolder(vCell);
        }
    }    
}

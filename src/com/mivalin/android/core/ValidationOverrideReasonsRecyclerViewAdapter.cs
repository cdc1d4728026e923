/*
 * Adapter for the override-reason list. It binds each reason's text and selection flag to a row
 * and sizes rows from the recycler's height. Setting reasons recomputes the row height from the
 * last height it was given and refreshes every row, and the recycler also pushes a new height
 * after each measure. A row only takes rowHeight as its minimum height when the row is created.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonsRecyclerViewAdapter : RecyclerView.Adapter
    {
        private IClickListener clickListener;
        /// <summary>
        /// Minimum row height in pixels applied at creation. It stays 0 until calculateCellHeight
        /// runs with at least one reason.
        /// </summary>
        public int rowHeight = 0;
        bool didSetItemHeight = false;
        /// <summary>
        /// Last height passed to calculateCellHeight; it is 0 before the first measure pass.
        /// </summary>
        double recyclerHeight;

        private List<ReasonType> _reasons;
        public List<ReasonType> reasons
        {
            get { return _reasons; }
            set
            {
                _reasons = value;
                // This runs before the refresh so that rows created afterwards get the new height.
                // Before any measure pass the height is 0: the remainder branch then gives 0, and
                // the clamp raises it to the preferred height.
                calculateCellHeight(recyclerHeight);
                this.NotifyDataSetChanged();
            }
        }

        private bool _userSelectedReason;
        public bool userSelectedReason
        {
            get { return _userSelectedReason; }
            set
            {
                _userSelectedReason = value;
                this.NotifyDataSetChanged();
            }
        }

        public ValidationOverrideReasonsRecyclerViewAdapter(IClickListener clickListener)
        {
            this.clickListener = clickListener;
        }

        /// <summary>
        /// Zero when reasons is null, which also makes calculateCellHeight return early.
        /// </summary>
        public override int ItemCount => reasons?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var reason = reasons[position];
            var reasonHolder = holder as ValidationOverrideReasonViewHolder;
            reasonHolder.reasonTextView.Text = reason.value;
            // The flag is copied from the model so that a holder recycled from another row drops
            // its old selection.
            reasonHolder.isSelected = reason.isSelected;
            SetRowColors(reasonHolder);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.push_reason_item, parent, false);
            // Set only at creation, so a later change to rowHeight affects only holders built
            // after it.
            itemView.SetMinimumHeight(rowHeight);
            var viewHolder = new ValidationOverrideReasonViewHolder(itemView, clickListener);
            return viewHolder;
        }

        void SetRowColors(ValidationOverrideReasonViewHolder holder)
        {
            int backgroundDrawable, circleDrawable;
            if (holder.isSelected)
            {
                backgroundDrawable = Resource.Drawable.validation_override_selected_background;
                circleDrawable = Resource.Drawable.validation_override_reason_selected_circle;
            }
            else
            {
                backgroundDrawable = Resource.Drawable.validation_override_background;
                circleDrawable = Resource.Drawable.validation_override_reasons_blank_circle;
            }
            holder.background.SetBackgroundResource(backgroundDrawable);
            holder.selectionCircle.SetBackgroundResource(circleDrawable);
        }

        /// <summary>
        /// Example: with a preferred height of 100 px and a recycler height of 1005, there are
        /// 10.05 rows per screen and a remainder of 5. Up to 10 reasons keep 100 px rows. With 12
        /// reasons the remainder is within 0..10, so rowHeight is 1005 / 9.55 = 105, which leaves
        /// about half a row showing at the bottom.
        /// </summary>
        public void calculateCellHeight(double measuredRecyclerHeight)
        {
            if (this.ItemCount == 0)
                return;

            var preferredCellHeight = DpiToPixelConverter.Convert(Resource.Dimension.validationOverrideCellHeight); 
            recyclerHeight = measuredRecyclerHeight;

            double numberOfRowsPerscreen = recyclerHeight / preferredCellHeight;
            // Pixels left over after the last whole preferred row. The height is truncated to an
            // int before the modulo.
            int remainder = (int)recyclerHeight % preferredCellHeight;

            // Every reason fits at the preferred height, so the rows are not stretched.
            if (numberOfRowsPerscreen >= this.ItemCount)
            {
                rowHeight = preferredCellHeight;
            }
            else if (remainder >= 0 && remainder <= 10)
            {
                rowHeight = (int)(recyclerHeight / (numberOfRowsPerscreen - 0.5));
            }
            else
            {
                rowHeight = preferredCellHeight;
            }

            // Rows never end up shorter than the preferred height.
            rowHeight = rowHeight < preferredCellHeight ? preferredCellHeight : rowHeight;
        }
    }

}

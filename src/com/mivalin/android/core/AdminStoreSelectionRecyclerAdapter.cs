/*
 * Shows a list of stores as grid cards. Each card carries the store name and either a red label
 * saying ordering is inactive or the number of in-process orders, with only the digits in blue.
 * The adapter hands one click listener to every view holder, and a click passes only the row
 * position to the onItemSelected callback. The custom RecyclerView reads android:columnWidth from
 * its layout attributes and, on each measure, sets the grid's column count to as many of those
 * widths as fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;
using Android.Text;
using Android.Text.Style;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionRecyclerAdapter : RecyclerView.Adapter
    {
        private IClickListener clickListener;
        private List<StoreActivity> _storeActivities;

        /// <summary>
        /// Assigning a new list redraws every row, but adding to or removing from the current list
        /// in place does not notify the view.
        /// </summary>
        public List<StoreActivity> StoreActivities {
            get => _storeActivities;
            set {
                _storeActivities = value;
                NotifyDataSetChanged();
            } 
        }
        
        public AdminStoreSelectionRecyclerAdapter(Context context, Action<int> onItemSelected)
        {
            // A single listener is shared by all row holders; the clicked view is dropped and only
            // the adapter position reaches onItemSelected.
            clickListener = new RecyclerClickListener((view, position) => onItemSelected?.Invoke(position), null);
        }

        /// <summary>
        /// A null list shows zero rows instead of throwing.
        /// </summary>
        public override int ItemCount => StoreActivities?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var storeActivitySelectionHolder = ((AdminStoreSelectionViewHolder)holder);
            var storeActivity = StoreActivities[position];

            storeActivitySelectionHolder.storeNameTextView.Text = storeActivity.store.name;
            // Inactive stores show only the localized inactive label, colored over its full
            // length, and return before the order counter is read.
            if (storeActivity.store.isOrderingInactive)
            {
                var orderingInactiveText = LanguageUtils.LocalizedString("orderingInactive");
                ISpannable orderingInactiveSpannableText = new SpannableString(orderingInactiveText);
                var red = new Color(239, 83, 80);
                orderingInactiveSpannableText.SetSpan(new ForegroundColorSpan(Color.Red), 0, orderingInactiveText.ToString().Length, SpanTypes.ExclusiveExclusive);
                storeActivitySelectionHolder.activeOrdersTextView.SetText(orderingInactiveSpannableText, TextView.BufferType.Spannable);
                return;
            }

            var activeOrderCount = storeActivity.orderCounter.inProcess;
            // Example: inProcess 12 gives "12 " plus the localized label; the span below covers
            // characters 0 to 2, so only the digits are colored.
            var fullText = activeOrderCount.ToString() + " " + LanguageUtils.LocalizedString("activeOrdersNumber");
            ISpannable activeOrderSpannableText = new SpannableString(fullText);
            Color blue = new Color(30, 175, 237);
            activeOrderSpannableText.SetSpan(new ForegroundColorSpan(blue), 0, activeOrderCount.ToString().Length, SpanTypes.ExclusiveExclusive);
            storeActivitySelectionHolder.activeOrdersTextView.SetText(activeOrderSpannableText, TextView.BufferType.Spannable);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The shared listener is released only on an explicit dispose, after the base adapter
            // has been disposed.
            if (disposing)
            {
                (clickListener as IDisposable)?.Dispose();
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The row is inflated with attachToRoot false because RecyclerView attaches each row
            // itself.
            var layout = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_store_selection_row, parent, false);
            return new AdminStoreSelectionViewHolder(layout, clickListener);
        }
    }

    public class AdminStoreSelectionRecyclerView : RecyclerView
    {
        private GridLayoutManager manager;
        private int columnWidth = -1;

        public AdminStoreSelectionRecyclerView(Context context, IAttributeSet attrs) 
                                : base(context, attrs)
        {
            int[] attrsArray = new int[] {
        Android.Resource.Attribute.ColumnWidth };
            TypedArray array = context.ObtainStyledAttributes(attrs, attrsArray);
            // Gives -1 when the attribute is absent, and the check in OnMeasure then leaves the
            // span count alone.
            columnWidth = array.GetDimensionPixelSize(0, -1);
            array.Recycle();

            // The grid starts with one column until the first measure sets the real count.
            manager = new GridLayoutManager(context, 1);
            SetLayoutManager(manager);

            // set a fixedSize to avoid useless calculations when items are
            // always the same in size
            HasFixedSize = true;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (columnWidth > 0)
            {
                // Example: a measured width of 1000 px and a columnWidth of 300 give 3 columns; a
                // width smaller than one column still gives 1.
                int spanCount = Math.Max(1, MeasuredWidth / columnWidth);
                manager.SpanCount = spanCount;
                setItemDecoration(spanCount);
            }
        }

        bool didSetItemDecoration;
        private void setItemDecoration(int spanCount)
        {
            // The decoration is added once, with the span count from the first measure; a later
            // change in column count does not update it.
            if (didSetItemDecoration)
                return;

            didSetItemDecoration = true;

            // Add the item decoration that will pad the columns and rows
            AddItemDecoration(new MarginItemDecoration(40, spanCount));
        }
    }

    public class AdminStoreSelectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        public TextView storeNameTextView;
        public TextView activeOrdersTextView;

        public AdminStoreSelectionViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            storeNameTextView = itemView.FindViewById<TextView>(Resource.Id.storeNameTextView);
            activeOrdersTextView = itemView.FindViewById<TextView>(Resource.Id.activeOrdersTextView);

            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is the row's current position in the adapter at the moment of the
            // click.
            clickListener?.onSafeClick(v, AdapterPosition);
        }
    }
}

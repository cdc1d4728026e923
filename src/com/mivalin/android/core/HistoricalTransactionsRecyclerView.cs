/*
 * Vertical list of historical transactions that creates its own bound adapter from the inflating
 * context when built from layout XML.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
    public class HistoricalTransactionsRecyclerView : RecyclerView
    {
        private Context mContext;
        public HistoricalTransactionsRecyclerAdapter mAdapter { get; private set; }

        public HistoricalTransactionsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            mAdapter = new HistoricalTransactionsRecyclerAdapter(context);
            // Orientation 1 is LinearLayoutManager's vertical constant, and reverseLayout is
            // false, so rows go from top to bottom.
            SetLayoutManager(new LinearLayoutManager(context, 1, false));
            SetAdapter(mAdapter);
        }
    }
}

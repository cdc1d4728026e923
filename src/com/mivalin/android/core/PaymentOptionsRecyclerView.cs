/*
 * Vertical list of payment options that builds and attaches its own bound adapter from the
 * inflating context.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
namespace com.mivalin.android.core
{
    public class PaymentOptionsRecyclerView : RecyclerView
    {
        public PaymentOptionsRecyclerAdapter mAdapter { get; private set; }
        private Context mContext;

        public PaymentOptionsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            mAdapter = new PaymentOptionsRecyclerAdapter(context);
            // The layout manager stacks rows vertically (orientation 1) from top to bottom.
            SetLayoutManager(new LinearLayoutManager(context, 1, false));
            SetAdapter(mAdapter);
        }
    }
}

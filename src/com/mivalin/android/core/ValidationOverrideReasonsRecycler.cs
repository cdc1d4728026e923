/*
 * RecyclerView that keeps a typed reference to its reason adapter. After each measure pass, it
 * hands the height to that adapter so the adapter can size its rows.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonsRecycler : RecyclerView
    {
        public ValidationOverrideReasonsRecyclerViewAdapter mAdapter { get; private set; }

        public ValidationOverrideReasonsRecycler(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void SetAdapter(Adapter adapter)
        {
            base.SetAdapter(adapter);
            // The cast throws for any other adapter type, while a null adapter leaves mAdapter
            // null.
            mAdapter = (ValidationOverrideReasonsRecyclerViewAdapter)adapter;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // SetAdapter must run before the first measure pass, because mAdapter is used here
            // unchecked. The value passed is the spec's size limit, not the final measured height.
            mAdapter.calculateCellHeight(MeasureSpec.GetSize(heightMeasureSpec));
        }
    }
}

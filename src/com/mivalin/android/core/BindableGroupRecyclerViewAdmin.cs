/*
 * Vertical list that builds its layout manager and admin adapter as soon as it is inflated. The
 * adapter binds itself to its host, so the inflating context must be an AdminOrderView.
 */
using Android.Content;
using Android.Util;
using global::Android.Support.V7.Widget;

namespace com.mivalin.android.core
{
	public class BindableGroupRecyclerViewAdmin :  RecyclerView
	{
		public BindableGroupRecyclerViewAdmin(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LinearLayoutManager layoutManager = new LinearLayoutManager(context, LinearLayoutManager.Vertical, false);
			BindableGroupRecyclerAdapterAdmin adapter = new BindableGroupRecyclerAdapterAdmin(context);
			this.SetLayoutManager(layoutManager);
			this.SetAdapter(adapter);
		}
	}
}

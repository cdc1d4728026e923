/*
 * A plain view holder for footer rows that wraps the view and adds nothing.
 */
using Android.Views;
using Android.Support.V7.Widget;

namespace com.mivalin.android.core {
	public class FooterViewTemplate : RecyclerView.ViewHolder {

		public FooterViewTemplate(View itemView) : base(itemView) { }

	}
}

/*
 * A row holder for collapsed rows that adds quantity, weight and weight-unit text views to the
 * shared row views and clears them on dispose.
 */
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Android.Media;

namespace com.mivalin.android.core {
	public class CollapsedRowTemplate : BaseRowTemplate {
		public TextView tvQuantity { get; private set; }

		public TextView weightTv { get; private set; }

		public TextView weightUnitTv { get; private set; }

		public CollapsedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
			weightTv = itemView.FindViewById<TextView>(Resource.Id.tvWeight);
			weightUnitTv = itemView.FindViewById<TextView>(Resource.Id.tvWeightUnit);
		}

		/// <summary>
		/// Clears only its own three views; base Dispose then clears the shared views and click
		/// listeners.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				tvQuantity = null;
				weightTv = null;
				weightUnitTv = null;
			}
			base.Dispose(disposing);
		}
	}
}

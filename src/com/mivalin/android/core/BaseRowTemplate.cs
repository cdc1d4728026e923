/*
 * A RecyclerView view holder base for item rows. Its constructor looks up the shared row views:
 * the card, the constraint layout, the tag indicator, the name, the image and the vsc text view.
 * It routes clicks on the constraint layout, with the adapter position, to an optional listener.
 * Dispose drops those view references and detaches the click listeners before the base dispose
 * runs.
 */
using Android.Widget;
using Android.Views;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;
using System;
using Android.Media;

namespace com.mivalin.android.core {
	public abstract class BaseRowTemplate : RecyclerView.ViewHolder, View.IOnClickListener, IItemInfoExtenderRow {
		public CardView rootLayout { get; private set; }

		public Android.Support.Constraints.ConstraintLayout constraintLayout { get; private set; }

		public View tagIndicator { get; private set; }

		public TextView itemName { get; private set; }

		public ImageView itemImage { get; private set; }

		public TextView vsc { get; private set; }

		protected IClickListener clickListener;

		/// <summary>
		/// Constructor the runtime uses to wrap an existing Java object; it looks up no views, so
		/// every view property stays null on this path.
		/// </summary>
		public BaseRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public BaseRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView)
		{
			rootLayout = itemView.FindViewById<CardView>(Resource.Id.itemRowLayout);
			constraintLayout = itemView.FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.itemRowConstraintLayout);
			tagIndicator = itemView.FindViewById<View>(Resource.Id.tagIndicator);
			itemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
			itemImage = itemView.FindViewById<ImageView>(Resource.Id.itemImage);
			vsc = itemView.FindViewById<TextView>(Resource.Id.tvVsc);
			this.clickListener = clickListener;
			// Only the constraint layout gets the click handler, not the whole item view, so taps
			// outside it never reach ClickedOnRow.
			constraintLayout.SetOnClickListener(this);
		}


		public void OnClick(View v)
		{
			ClickedOnRow(v);
		}

		/// <summary>
		/// Subclasses can override this to change row clicks. With no listener a click is ignored,
		/// and AdapterPosition is read at click time, so it reflects where the row sits when
		/// tapped.
		/// </summary>
		protected virtual void ClickedOnRow(View v)
		{
			if(clickListener != null) {
				clickListener.OnClick(v, AdapterPosition);
			}
		}

		public TextView getExtraInfoTextView()
		{
			// Looked up under rootLayout on every call rather than cached, so it finds the view
			// even if the layout adds it later.
			return rootLayout.FindViewById<TextView>(Resource.Id.extraInfoTextView);
		}

		public Android.Graphics.Color? getExtraInfoTextColor()
		{
			// Resolves the color resource against the card's context on each call; the nullable
			// return is always filled here.
			return new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(rootLayout.Context, Resource.Color.itemRowExtraInfoLabelTextColor));
		}

		public bool isExtraInfoLabelHidden()
		{
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				tagIndicator = null;
				itemName = null;
				itemImage = null;
				vsc = null;
				// Detaching the listener stops the Java view from holding a reference back to this
				// holder after disposal.
				if(constraintLayout != null) {
					constraintLayout.SetOnClickListener(null);
					constraintLayout = null;
				}
				rootLayout = null;
				if(ItemView != null) {
					ItemView.SetOnClickListener(null);
				}
			}
			base.Dispose(disposing);
		}
	}
}

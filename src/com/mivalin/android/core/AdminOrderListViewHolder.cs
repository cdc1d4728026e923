/*
 * Holds the views of one admin order row, found once in the inflated item view so the adapter can
 * fill them on each bind without searching again. Taps on the row's root layout go to the supplied
 * IClickListener together with the holder's current adapter position.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using global::Android.Support.V7.Widget;
using global::Android.Support.V7.App;
using Android.Support.V4.Widget;
using global::Android.Content;
using Android.Support.V4.Content;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;
using global::Android.Graphics;
using global::Android.Content.Res;
using global::Android.Graphics.Drawables;
using global::Android;

namespace com.mivalin.android.core
{
	class AdminOrderListViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		/// <summary>
		/// May be null, in which case OnClick ignores the tap.
		/// </summary>
		protected IClickListener clickListener;

		public View rootLayout { get; set; }
		public ProgressBar progressBar { get; set; }
		public TextView vscTv { get; set; }
		public View qtyLayout { get; set; }
		public TextView tvItemName { get; set; }
		public TextView tvQuantity { get; set; }
		public ImageView ivItemImage2 { get; set; }
		public TextView avgWeightTv { get; set; }
		public TextView stdTv { get; set; }

		public AdminOrderListViewHolder(View itemView, IClickListener listener) : base(itemView)
		{
			clickListener = listener;

			rootLayout = itemView.FindViewById(Resource.Id.rootLayout);
			progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);
			vscTv = itemView.FindViewById<TextView>(Resource.Id.vscTv);
			qtyLayout = itemView.FindViewById(Resource.Id.qtylayout);
			tvItemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
			tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
			ivItemImage2 = itemView.FindViewById<ImageView>(Resource.Id.ivItemImage2);
			avgWeightTv = itemView.FindViewById<TextView>(Resource.Id.avgWeightTv);
			stdTv = itemView.FindViewById<TextView>(Resource.Id.stdTv);

			// Only the root layout is given this holder as its click listener, so OnClick fires
			// for taps on the row as a whole.
			rootLayout.SetOnClickListener(this);
		}

		public void OnClick(View v)
		{
			if (clickListener != null)
			{
				// AdapterPosition is read at tap time, so it gives the row's current place in the
				// list and not the position it had when bound.
				clickListener.OnClick(v, base.AdapterPosition);
			}
		}
	}
}

/*
 * Handles a tap on one row of a quantity list shown in a popup. Row position maps to a target
 * quantity for the held item, and the activity is asked to change it by the difference. The popup
 * is then dismissed; any exception from that is caught and logged.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Support.V7.Widget;
using MvvmCross.Binding.BindingContext;
using Android.Content.PM;

using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
	public class ItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
	{
		PopupWindow popup;
		MainActivity activity;
		ScannedItem selectedItem;
		public ItemClickListener(PopupWindow popup, MainActivity activity, ScannedItem selectedItem)
		{
            this.popup = popup;
            this.activity = activity;
			this.selectedItem = selectedItem;
		}
		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			//change quantity
			if(selectedItem != null && selectedItem.quantity > 0) {
				// Positions are zero-based, so the tapped row's quantity is position + 1 and the
				// value passed is the difference from the current one: with quantity 3, tapping
				// position 4 (quantity 5) passes 2, and tapping position 0 passes -2.
				int newValue = (position + 1) - selectedItem.quantity;
				activity.ChangeQuantity(selectedItem, newValue);
			}
			// Dismiss can fail if the owning activity has already finished, so the failure is
			// caught and only logged.
			try {
				popup.Dismiss();
			}
			catch{ Console.WriteLine("Trying to dismiss popup on activity that finished"); }

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				selectedItem = null;
				popup = null;
			}
			base.Dispose(disposing);
		}
    }
}

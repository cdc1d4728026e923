/*
 * Holds the views of one Bluetooth device row and passes taps on the row to an optional click
 * listener, together with the row's adapter position. The constructor looks up the child views,
 * wires the row click and applies fonts. The row container must exist in the layout, because the
 * click listener is set on it.
 */
using System.Collections.Generic;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public class BluetoothDeviceViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public ConstraintLayout itemRowConstraintLayout;
        public ImageView deviceIconImageView;
        public TextView deviceNameTextView, macAddressTextView, statusTextView;

        private IClickListener clickListener;

        public BluetoothDeviceViewHolder(View itemView, IClickListener clickListener = null) : base(itemView)
        {
            this.clickListener = clickListener;
            itemRowConstraintLayout = ItemView.FindViewById<ConstraintLayout>(Resource.Id.itemRowConstraintLayout);

            deviceIconImageView = itemView.FindViewById<ImageView>(Resource.Id.deviceIcon);
            deviceNameTextView = itemView.FindViewById<TextView>(Resource.Id.tvDeviceName);
            macAddressTextView = itemView.FindViewById<TextView>(Resource.Id.macAddress);
            statusTextView = itemView.FindViewById<TextView>(Resource.Id.status);

            itemRowConstraintLayout.SetOnClickListener(this);
            overrideFonts();
        }

        /// <summary>
        /// AdapterPosition is read at tap time, so the listener gets the row's current position
        /// even after rows move; nothing is called when no listener was given.
        /// </summary>
        public void OnClick(View v)
        {
            clickListener?.onSafeClick(v, AdapterPosition);
        }

        void overrideFonts()
        {
            var labels = new List<Android.Views.View> {
                macAddressTextView,
                statusTextView
            };
            FontsManager.Instance.overrideFonts(labels);

            // The device name gets the font chosen by the true flag, while the address and status
            // labels get the default one.
            FontsManager.Instance.overrideFont(deviceNameTextView, true);
        }
    }
}

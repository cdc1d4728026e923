/*
 * Feeds the device list of the Bluetooth chooser model to a RecyclerView and turns changes in that
 * observable collection into per-row insert, remove and change notifications. The list is read
 * from the model on every access instead of being stored. The constructor subscribes to it only
 * when the top activity is a live MvxActivity. Each row shows the device name, its address, a
 * tinted icon and a status line used only for connecting and failed states. Taps go to the click
 * listener passed in at construction.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.devices.scale.api;
using MvvmCross.Platforms.Android.Views;
using Shared;
using static Android.Views.View;

namespace com.mivalin.android.core.sdk
{
    public class BluetoothDevicesPopupRecyclerAdapter : RecyclerView.Adapter
    {
        public IBluetoothDeviceChooserModelInspector deviceChooserModelInspector;
        private IClickListener onItemSelected;

        /// <summary>
        /// Every read goes back to the model inspector, so the count, binding and notifications all
        /// see whichever collection it holds at that moment.
        /// </summary>
        public ObservableCollection<SmartBluetoothDevice> items {
            get { 
                return deviceChooserModelInspector.Devices.Get();
            } 
            // The setter reads the collection from the inspector again; removing the handler
            // before adding it keeps it from being attached twice when the same collection comes
            // back.
            set {

                items.CollectionChanged -= itemChanged;
                items.CollectionChanged += itemChanged;
                NotifyDataSetChanged();
            }
        }

        public BluetoothDevicesPopupRecyclerAdapter(IClickListener onItemSelected = null)
        {
            this.onItemSelected = onItemSelected;

            var activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            if (activity == null || activity.IsFinishing || !(activity is MvxActivity))
            {
                return;
            }

            deviceChooserModelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();
            items.CollectionChanged += itemChanged;
        }

        public override int ItemCount => items.Count;

        void itemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Additions and removals are notified by position; other events with OldItems, such as
            // replace, refresh rows.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Example: adding two devices starting at index 3 inserts rows 3 and 4 without
                // rebinding the other rows.
                NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count);
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                NotifyItemRangeRemoved(e.OldStartingIndex, e.OldItems.Count);
                return;
            }
            // Events that carry no old items, such as a reset, produce no notification here.
            if (e.OldItems == null)
            {
                return;
            }

            foreach(var item in e.OldItems)
            {
                var bluetoothDevice = item as SmartBluetoothDevice;
                
                // A replaced item is found again by address equality.
                NotifyItemChanged(items.IndexOf(bluetoothDevice));
            }
        }

        //Create new views (invoked by the layout manager)
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated against the parent with attachToRoot false, so the row gets the
            // RecyclerView's layout parameters while the RecyclerView attaches the row itself.
            return new BluetoothDeviceViewHolder(LayoutInflater.From(parent.Context).
                Inflate(Resource.Layout.popup_bluetooth_devices_row, parent, false), onItemSelected);

        }

        //Replace the contents of a view (invoked by the layout manager)
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            //Get element from dataset at this position and replace the 
            //contents of the view with that element

            SmartBluetoothDevice deviceInfo = items[position];

            var itemHolder = holder as BluetoothDeviceViewHolder;

            var imageColor = new Android.Graphics.Color(
                ContextCompat.GetColor(
                    itemHolder.deviceIconImageView.Context, 
                    Resource.Color.bluetoothChooserRowIconColor
                )
            );

            // The icon drawable is tinted in place with SrcAtop, which keeps its shape and
            // replaces its colour; an icon without a drawable is skipped.
            itemHolder.deviceIconImageView.Drawable?.SetColorFilter(
                imageColor, 
                PorterDuff.Mode.SrcAtop
            );

            itemHolder.deviceNameTextView.Text = deviceInfo.name;
            itemHolder.macAddressTextView.Text = deviceInfo.address;

            // These defaults cover every state other than Connecting and ConnectionFailed: the
            // status label is Invisible, so it still keeps its space, and the connecting colour is
            // used.
            ViewStates visibility = ViewStates.Invisible;
            int textColor = ContextCompat.GetColor(
                itemHolder.statusTextView.Context, 
                Resource.Color.bluetoothChooserRowConnectingTextColor
            );

            if (deviceInfo.state == DeviceConnectionState.Connecting)
            {
                visibility = ViewStates.Visible;
                string textMessage = LanguageUtils.LocalizedString("samplingChooserConnecting");
                itemHolder.statusTextView.Text = textMessage;

            }
            else if (deviceInfo.state == DeviceConnectionState.ConnectionFailed)
            {
                visibility = ViewStates.Visible;
                itemHolder.statusTextView.Text = LanguageUtils.LocalizedString("samplingChooserConnectionFailed");
                textColor = ContextCompat.GetColor(
                    itemHolder.statusTextView.Context, 
                    Resource.Color.bluetoothChooserRowFailedTextColor
                );
            }

            // Colour and visibility are set on every bind because a recycled holder may still show
            // the failed or connecting state of another device.
            itemHolder.statusTextView.SetTextColor(new Android.Graphics.Color(textColor));
            itemHolder.statusTextView.Visibility = visibility;
        }

        /// <summary>
        /// Unsubscribes from whichever collection the inspector holds when the adapter is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                items.CollectionChanged -= itemChanged;
        }
    }
}

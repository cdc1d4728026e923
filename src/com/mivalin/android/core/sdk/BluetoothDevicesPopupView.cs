/*
 * Shows the Bluetooth device chooser as a dialog over the top activity and keeps it in step with
 * the chooser model through five observers: title, subtitle, Bluetooth power, selection enablement
 * and the device list. Show wires the views, the row adapter and the observers, builds a dismissal
 * cleanup that unregisters every observer only once, and posts the dialog creation to the UI
 * thread. Row taps reach the caller only while the model allows selection. The caller can also
 * close the dialog itself through the action it receives from dismissInvoker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.scale.api;
using Shared;
using Color = Android.Graphics.Color;

namespace com.mivalin.android.core.sdk
{
    public class BluetoothDevicesPopupView
    {
        IBluetoothDeviceChooserModelInspector modelInspector;

        TextView titleTextView, subtitleTextView, instructionTextView;
        Button cancelButton;
        RecyclerView recycler;

        BluetoothDevicesPopupRecyclerAdapter adapter;
        ViewPropertyAnimator animator;
        /// <summary>
        /// Written by the selection observer and read by the row click handler; it is reset at each
        /// Show before the observers are registered.
        /// </summary>
        bool canSelectRow = false;

        public void Show(
            Action<int> onRowSelected,
            Action onDismiss = null,
            Action<Action> dismissInvoker = null)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();

            if (act == null || act.IsFinishing)
            {
                return;
            }

            modelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();

            var contentView = act.LayoutInflater.Inflate(Resource.Layout.popup_bluetooth_devices, null);

            titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTv);
            subtitleTextView = contentView.FindViewById<TextView>(Resource.Id.subtitleTv);
            instructionTextView = contentView.FindViewById<TextView>(Resource.Id.instructionTextView);
            cancelButton = contentView.FindViewById<Button>(Resource.Id.cancelButton);
            recycler = contentView.FindViewById<RecyclerView>(Resource.Id.recycler);

            canSelectRow = false;

            var recyclerClickListener = new RecyclerClickListener((view, position) =>
            {
                if (!canSelectRow)
                {
                    return;
                }
                onRowSelected?.Invoke(position);
            });
            // The adapter reads the device list from the model itself; the popup passes it only
            // the click listener, which is gated by canSelectRow.
            adapter = new BluetoothDevicesPopupRecyclerAdapter(recyclerClickListener);
            recycler.SetAdapter(adapter);
            recycler.SetLayoutManager(new LinearLayoutManager(recycler.Context));

            // automatically animate adding/removing subtitle
            var transition = new Android.Animation.LayoutTransition();
            // Changing transitions are turned off, so only children that appear or disappear are
            // animated.
            transition.DisableTransitionType(Android.Animation.LayoutTransitionType.Changing);
            contentView
                .FindViewById<ViewGroup>(Resource.Id.centerView)
                .LayoutTransition = transition;

            // set bindings
            Shared.MivaLin.Observer<string> titleObserver = modelInspector.Title.RegisterObserver(new Shared.MivaLin.Observer<string>(modelInspector.Title.Get(), SetTitle));
            // Each observer starts from its property's current value, and the instances returned
            // by RegisterObserver are the ones dismissAction later unregisters.
            Shared.MivaLin.Observer<string> subtitleObserver = modelInspector.Subtitle.RegisterObserver(new Shared.MivaLin.Observer<string>(modelInspector.Subtitle.Get(), SetSubtitle));
            Shared.MivaLin.Observer<bool> bluetoothDisabledObserver = modelInspector.IsBluetoothDisabled.RegisterObserver(new Shared.MivaLin.Observer<bool>(modelInspector.IsBluetoothDisabled.Get(), SetPowerDisabled));
            Shared.MivaLin.Observer<bool> itemSelectionEnabledObserver = modelInspector.ItemSelectionEnabed.RegisterObserver(new Shared.MivaLin.Observer<bool>(modelInspector.ItemSelectionEnabed.Get(), SetItemSelectionEnabled));
            Shared.MivaLin.Observer<ObservableCollection<SmartBluetoothDevice>> devicesObserver = modelInspector.Devices.RegisterObserver(new Shared.MivaLin.Observer<ObservableCollection<SmartBluetoothDevice>>(modelInspector.Devices.Get(), SetDevices));

            // fonts
            var labelsViews = new List<View>() {
                subtitleTextView,
                instructionTextView,
                cancelButton
            };
            FontsManager.Instance.overrideFonts(labelsViews);
            FontsManager.Instance.overrideFont(titleTextView, true);

            // dismiss handling
            Action dismissAction = null;
            Action dismissDialog = null;
            // Shared by the cleanup, the dialog dismiss listener, the caller's invoker and the
            // UI-thread callback; once it is true, the cleanup is skipped and the dialog is not
            // shown.
            bool dismissed = false;
            dismissAction = () =>
            {
                if (dismissed)
                {
                    return;
                }
                dismissed = true;

                modelInspector.Title.UnregisterObserver(titleObserver);
                modelInspector.Subtitle.UnregisterObserver(subtitleObserver);
                modelInspector.IsBluetoothDisabled.UnregisterObserver(bluetoothDisabledObserver);
                modelInspector.ItemSelectionEnabed.UnregisterObserver(itemSelectionEnabledObserver);
                modelInspector.Devices.UnregisterObserver(devicesObserver);

                // With the adapter cleared, SetDevices stops forwarding collections if a
                // notification still arrives after dismissal.
                adapter = null;

                onDismiss?.Invoke();
            };

            // The caller gets a way to run the cleanup and close the dialog; the cleanup runs only
            // once.
            dismissInvoker?.Invoke(() =>
            {
                dismissAction?.Invoke();
                // dismissDialog is assigned only inside the UI-thread callback below. If the
                // caller dismisses before that callback runs, it is still null here, and the
                // dismissed flag stops the callback from showing the dialog.
                act.RunOnUiThread(() => dismissDialog?.Invoke());
            });

            // Closing the dialog by any route, including the cancel button, runs the same guarded
            // cleanup.
            var dismissListener = new DialogOnDismissListener(dismissAction);

            act.RunOnUiThread(() =>
            {
                var dialog = VersionCheck.GetBuilder(act);
                dialog.SetOnDismissListener(dismissListener);
                dialog.SetCanceledOnTouchOutside(false);
                cancelButton.SetOnClickListener(new OnClickListener(() => dialog.Dismiss()));
                dismissDialog = () => dialog.Dismiss();

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;

                dialog.SetView(contentView);

                if (!act.IsFinishing && !dismissed)
                {
                    dialog.Show();
                }
            });
        }

        void SetTitle(string title)
        {
            titleTextView.Text = title;
        }

        void SetSubtitle(string subtitle)
        {
            // A null or empty subtitle removes the label from the layout. Visibility is set only
            // when it changes, so the layout transition animates only real appearances and
            // disappearances.
            ViewStates visibility = string.IsNullOrEmpty(subtitle) ? ViewStates.Gone : ViewStates.Visible;
            if (subtitleTextView.Visibility != visibility)
            {
                subtitleTextView.Visibility = visibility;
            }

            subtitleTextView.Text = subtitle;
        }

        /// <summary>
        /// The argument is not used; the message is worked out again from the model's current
        /// values.
        /// </summary>
        void SetPowerDisabled(bool disabled)
        {
            setRecyclerAndInstructionMessage();
        }

        void SetItemSelectionEnabled(bool enabled)
        {
            canSelectRow = enabled;
        }

        void SetDevices(ObservableCollection<SmartBluetoothDevice> devices)
        {
            setRecyclerAndInstructionMessage();

            // adapter is null after dismissal, when the list no longer needs to be fed.
            if (adapter != null)
            {
                adapter.items = devices;
            }
        }

        /// <summary>
        /// With an empty list, the recycler is hidden and the instruction says why: Bluetooth is
        /// off, or there are no devices. The instruction itself stays hidden while a scan runs.
        /// With at least one device, the list is shown in place of the instruction.
        /// </summary>
        void setRecyclerAndInstructionMessage()
        {
            if (modelInspector.Devices.Get().Count <= 0)
            {
                recycler.Visibility = ViewStates.Gone;

                if (modelInspector.IsBluetoothDisabled.Get())
                {
                    instructionTextView.Text = LanguageUtils.LocalizedString("bluetoothChooserInstructionDisabled");
                }
                else
                {
                    instructionTextView.Text = LanguageUtils.LocalizedString("bluetoothChooserInstructionNoItems");
                }

                instructionTextView.Visibility = modelInspector.IsScanning.Get() ? ViewStates.Gone : ViewStates.Visible;
            }
            else
            {
                instructionTextView.Visibility = ViewStates.Gone;
                recycler.Visibility = ViewStates.Visible;
            }
        }
    }
}

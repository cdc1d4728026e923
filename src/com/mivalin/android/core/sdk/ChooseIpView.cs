/*
 * Shows a dialog on the top activity where the user types an address as "host:port", can tick a
 * box to save it, and then approves or cancels. The content view is inflated and pre-filled from
 * prefs on the calling thread, while the dialog is built, wired and shown inside RunOnUiThread. A
 * text watcher keeps the approve button dimmed and unclickable until the text splits on ':' into
 * exactly two non-empty parts. Approve repeats that check, dismisses the dialog and runs
 * approveCallback and then onDismiss on a thread-pool task; cancel dismisses and calls onDismiss
 * on the UI thread.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class ChooseIpView
    {
        public void Show(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int layoutId = Resource.Layout.dialog_choose_ip_view;
            View contentView = act.LayoutInflater.Inflate(layoutId, null);

            EditText ipEditText = contentView.FindViewById<EditText>(Resource.Id.ipEditText);
            Button approveButton = contentView.FindViewById<Button>(Resource.Id.approveButton);
            Button cacnelButton = contentView.FindViewById<Button>(Resource.Id.cacnelButton);
            CheckBox saveIpCheckbox = contentView.FindViewById<CheckBox>(Resource.Id.saveIpCheckbox);
            TextView errorTextView = contentView.FindViewById<TextView>(Resource.Id.invalidIpTextView);
            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<View> { ipEditText, approveButton, cacnelButton, saveIpCheckbox }, false);
            FontsManager.Instance.overrideFont(errorTextView, true);

            OnEditTextChangeListener editTextChangeListener = new OnEditTextChangeListener();
            editTextChangeListener.afterTextChanged((IEditable editable) =>
            {
                var textAddress = editable.ToString().Split(":");
                var isIpValid = textAddress.Length == 2 && !string.IsNullOrEmpty(textAddress[0]) && !string.IsNullOrEmpty(textAddress[1]);
                var alphaValue = isIpValid ? 1f : 0.5f;
                approveButton.Alpha = alphaValue;
                approveButton.Clickable = isIpValid;
            });
            ipEditText.AddTextChangedListener(editTextChangeListener);

            // A null prefs gives an empty field; a port of 0 gives "host:", which the watcher
            // treats as invalid. The watcher is attached first, so setting Text below also sets
            // the button's initial state.
            string address = (prefs != null ? prefs.ipAddress + ":" + (prefs.port != 0 ? prefs.port.ToString() : "") : "");

            ipEditText.Text = address;
            ipEditText.SetSelection(ipEditText.Text.Length);
            // The box starts ticked only when saved prefs exist and are not flagged invalid.
            saveIpCheckbox.Checked = prefs != null && !prefs.isInvalid;
            errorTextView.Visibility = prefs == null ? ViewStates.Gone : (prefs.isInvalid ? ViewStates.Visible : ViewStates.Gone);
            act.RunOnUiThread(() =>
            {
                AlertDialog dialog = VersionCheck.GetBuilder(act);

                approveButton.SetOnClickListener(new OnClickListener(() =>
                {
                    var textAddress = ipEditText.Text.Split(":");
                    if (textAddress.Length == 2 && !string.IsNullOrEmpty(textAddress[0]) && !string.IsNullOrEmpty(textAddress[1]))
                    {
                        var ip = textAddress[0];
                        // A port that does not parse, such as "host:abc", leaves port at 0, and
                        // that 0 is what the callback receives.
                        int.TryParse(textAddress[1], out int port);
                        // The callbacks run on a thread-pool thread, so the dialog is dismissed
                        // without waiting for them and they are not on the UI thread.
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            approveCallback?.Invoke(ip, port, saveIpCheckbox.Checked);
                            onDismiss?.Invoke();
                        });
                        dialog.Dismiss();
                    }
                }));

                cacnelButton.SetOnClickListener(new OnClickListener(() =>
                {
                    dialog.Dismiss();
                    onDismiss?.Invoke();
                }));

                // Focus and the soft keyboard are requested only once the dialog is showing, so
                // the edit text is attached to a window when they are requested.
                dialog.SetOnShowListener(new DialogOnShowListener(() =>
                {
                    act.RunOnUiThread(() =>
                    {
                        ipEditText.RequestFocus();
                        act.GetSystemService(Context.InputMethodService);
                        InputMethodManager imm = (InputMethodManager)act.GetSystemService(Context.InputMethodService);
                        imm.ShowSoftInput(ipEditText, ShowFlags.Implicit);
                    });
                }));
                // Taps outside the dialog do not close it, so the dialog is not ended by a stray
                // tap and its buttons are the expected way out.
                dialog.SetCanceledOnTouchOutside(false);
                dialog.SetView(contentView);

                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                // If the activity is finishing, the dialog is never shown and neither callback
                // runs.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}

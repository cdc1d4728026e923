/*
 * Android view for entering a sample value by hand. Initialize inflates the layout and finds its
 * controls; OnAttachedToWindow then wires the listeners, and OnDetachedFromWindow disposes the
 * click imposer and removes the two event handlers, so Initialize must run before the view is
 * attached. Focus on the edit text drives the layout: gaining focus shows the keyboard and the
 * add-sample row and hides the done button, while losing focus reverses this and empties the
 * field. Every text change goes through the delegate's ReformatWeight. The add button and the
 * keyboard's Done action both send the raw text to the delegate's AddSample, passing an error
 * callback that refocuses the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Views.InputMethods;
using Android.App;

using Shared;
using com.mivalin.android.core.sdk;
using System.Diagnostics;
using System.Threading.Tasks;
using Activity = Android.App.Activity;

namespace com.mivalin.android.Sampling
{
    public class ManualAddSampleView : IAndroidAddSampleView, IManualAddSampleView
    {
        private Button doneButton;

        private ViewGroup addSampleLayout;
        private EditText addSampleEditText;
        private Button clearButton;
        private Button addSampleButton;
        private ViewGroup containerView;

        private OnEditTextChangeListener textChangedListener;

        private SafeClickImposer safeClickImposer;

        /// <summary>
        /// Re-entrancy guard. It is true while the text watcher rewrites the text itself, so the
        /// changes it makes do not start another reformat pass.
        /// </summary>
        private bool isInEditMode;

        /// <summary>
        /// Kept for the later keyboard calls. errorAddingSampleCallback and CloseKeyboard cast it
        /// to Activity, so it must be one.
        /// </summary>
        private Context context;

        #region IAndroidAddSampleView

        public void Initialize(Context context, ViewGroup root)
        {
            // With a non-null root the inflater attaches the layout and returns root itself, so
            // root must be a RelativeLayout or containerView is null and the lookups below throw.
            containerView = LayoutInflater.FromContext(context).Inflate(Resource.Layout.add_sample_view, root) as RelativeLayout;
            doneButton = containerView.FindViewById<Button>(Resource.Id.doneButton);
            addSampleLayout = containerView.FindViewById<ViewGroup>(Resource.Id.addSampleLayout);
            addSampleEditText = containerView.FindViewById<EditText>(Resource.Id.addSampleEditText);
            clearButton = containerView.FindViewById<Button>(Resource.Id.clearSearchButton);
            addSampleButton = containerView.FindViewById<Button>(Resource.Id.addSampleButton);

            this.context = context;
        }

        public void OnAttachedToWindow()
        {
            textChangedListener = new OnEditTextChangeListener();
            textChangedListener.afterTextChanged((IEditable editable) => {
                if (isInEditMode) return;
                isInEditMode = true;
                // With no delegate the typed text stays as is, and a delegate that returns null
                // also falls back to the typed text.
                string reformattedWeight = viewDelegate?.ReformatWeight(editable.ToString()) ?? editable.ToString();
                // Input filters are lifted while the reformatted text goes in, so no filter can
                // reject or trim it, and they are restored right after.
                IInputFilter[] lastFilters = editable.GetFilters();
                editable.SetFilters(new IInputFilter[0]);
                // Clear and Append each fire this watcher again, and the isInEditMode guard makes
                // those nested calls return at once.
                editable.Clear();
				editable.Append(reformattedWeight);
                editable.SetFilters(lastFilters);
                // Since the whole text was replaced, the cursor is moved back to the end.
                addSampleEditText.SetSelection(addSampleEditText.Text.Length);
                isInEditMode = false;
            });
            addSampleEditText.AddTextChangedListener(textChangedListener);
            // This focus listener is what shows or collapses the add-sample row, and the other
            // paths rely on it.
            addSampleEditText.OnFocusChangeListener = new OnFocusChangedListener(handleFocusChange);

            safeClickImposer = new SafeClickImposer();
            safeClickImposer.Impose(doneButton, doneButtonClicked);
            safeClickImposer.Impose(addSampleButton, () => {
                // Sends the raw, unparsed text. If adding fails, the error callback refocuses the
                // field.
                viewDelegate?.AddSample(GetSample(), errorAddingSampleCallback);
            });

            addSampleEditText.EditorAction += addSampleOnDonePressed;
            // Keeps the clear button's visibility in step with whether the field has text.
            addSampleEditText.TextChanged += addSampleEditTextCahgned;

            // Focus events fire only on a change, so a field that already has focus or text at
            // attach time gets its keyboard and add row shown here.
            if (addSampleEditText.HasFocus || !string.IsNullOrEmpty(addSampleEditText.Text)) showKeyboard();
            // Hooks up the clear button and starts it hidden. The TextChanged handler shows it
            // once text appears.
            HandleClearAddSampleEditTextButton();

        }

        public void OnDetachedFromWindow()
        {
            // A fresh imposer is created on the next attach, so the old one is disposed and
            // dropped here.
            safeClickImposer?.Dispose();
            safeClickImposer = null;
            addSampleEditText.TextChanged -= addSampleEditTextCahgned;
            // Both handlers are added again on every attach, so removing them here stops them from
            // running twice after a re-attach.
            addSampleEditText.EditorAction -= addSampleOnDonePressed;
        }

        public IAddSampleViewDelegate viewDelegate { get; set; }

        #endregion IAndroidAddSampleView

        #region IDotsMenuDelegate

        /// <summary>
        /// Offers no menu components, reports every click as not handled and allows every action.
        /// </summary>
        public System.Collections.Generic.List<DotsMenuComponent> GetMenuComponents() => new System.Collections.Generic.List<DotsMenuComponent>();

        public bool MenuComponentClicked(DotsMenuComponent component) => false;

        public bool ShouldDoAction(DotsMenuComponent component) => true;

        #endregion IDotsMenuDelegate

        #region Helpers

        private void handleFocusChange(bool hasFocus)
        {
            InputMethodManager imm = (InputMethodManager)addSampleEditText.Context.GetSystemService(Context.InputMethodService);
            if (hasFocus)
            {
                showKeyboard();
                return;
            }
            // Losing focus hides the keyboard, collapses the add row, shows the done button again
            // and empties the field.
            imm.HideSoftInputFromWindow(addSampleEditText.WindowToken, 0);
            onKeyboardClose();
        }

        private void errorAddingSampleCallback()
        {
            // Waits 200 ms on a task, then returns to the UI thread to request focus. If focus had
            // moved away, the focus listener reopens the keyboard and the add row.
            Task.Delay(200).ContinueWith(t => {
                (context as Activity).RunOnUiThread(() => {
                    showAddSampleLayout();
                });
            });
        }

        private void showKeyboard() {
            InputMethodManager imm = (InputMethodManager)addSampleEditText.Context.GetSystemService(Context.InputMethodService);
            imm.ShowSoftInput(addSampleEditText, ShowFlags.Implicit);
            // The add row is shown and the done button hidden whether or not the keyboard request
            // is honored.
            onKeyboardOpen();
        }

        private void onKeyboardClose()
        {
            addSampleLayout.Visibility = ViewStates.Gone;
            doneButton.Visibility = ViewStates.Visible;
            // Clearing the text also fires the watchers: the reformat pass and the handler that
            // hides the clear button.
            addSampleEditText.Text = "";
        }

        private void onKeyboardOpen()
        {
            addSampleLayout.Visibility = ViewStates.Visible;
            doneButton.Visibility = ViewStates.Gone;
        }

        #endregion Helpers

        #region Callbacks

        private String GetSample()
        {
            return addSampleEditText.Text;
        }

        private void doneButtonClicked()
        {
            showAddSampleLayout();
        }

        private void showAddSampleLayout()
        {
            // This only requests focus. The focus listener then does the showing.
            addSampleEditText.RequestFocus();
        }

        // runs on sample change to enable clear text button
        private void addSampleEditTextCahgned(object sender, Android.Text.TextChangedEventArgs e)
        {
            // e.Text holds the new content, so an emptied field hides the button.
            clearButton.Visibility = (string.IsNullOrEmpty(e.Text.ToString()) ? ViewStates.Gone : ViewStates.Visible);
        }

        // entry from the keyboard
        protected void addSampleOnDonePressed(object sender, TextView.EditorActionEventArgs e)
        {
            // Other IME actions are ignored.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                // close keyboard if there is nothing inside this textfield
                if (addSampleEditText.Text.Length == 0)
                {
                    CloseKeyboard();
                    return;
                }

                // add sample if there is something inside that textfield
                viewDelegate?.AddSample(GetSample(), errorAddingSampleCallback);
            }
        }

        private void HandleClearAddSampleEditTextButton()
        {
            // set on clear button listener
            clearButton.SetOnClickListener(new OnClickListener(() =>
                {
                    addSampleEditText.Text = "";
                }));
            // set the invisibility
            (clearButton).Visibility = ViewStates.Gone;
        }

        #endregion Callbacks

        #region CloseKeyboard

        /// <summary>
        /// The only caller shown is the Done action on an empty field.
        /// </summary>
        protected void CloseKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);

            // Find the currently focused view, so we can grab the correct window token from it.
            View view = (context as Activity).CurrentFocus;
            // If no view currently has focus, create a new one, just so we can grab a window token from it
            if (view == null)
            {
                // using context on View constructor to get the window token
                view = new View(context);
            }
            imm.HideSoftInputFromWindow(view.WindowToken, 0);

            imm.ShowSoftInputFromInputMethod(view.WindowToken, 0);

            // If the focused view is the edit text, clearing its focus runs
            // handleFocusChange(false), which collapses the add row and restores the done button.
            view.ClearFocus();
        }

        #endregion
    }
}

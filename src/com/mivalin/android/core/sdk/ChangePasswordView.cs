/*
 * Shows a change-password dialog with fields for the existing password, the new password and a
 * repeat of the new one, and an inline error label under each. AlertDialogBase is handed the
 * layout id and the non-cancelable flag, and calls back into onInflateView and onCreateDialog.
 * Show must store the two callbacks before calling the base Show, because the button and dismiss
 * listeners read those fields. Save checks the fields locally first. It then passes a
 * ChangePasswordRequest to saveAction with a completion callback. That callback either closes the
 * dialog or marks the existing password as incorrect.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class ChangePasswordView : AlertDialogBase
    {
        TextView saveBT, cancelBT, wrongPassTV, newPassInvalidTV, passMissmatchTV;
        EditText existingPassET, changePassET, repeatPassET;
        Action<ChangePasswordRequest, Action<bool>> saveAction;
        Action onDismiss;

        public void Show(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss)
        {
            this.saveAction = saveAction;
            this.onDismiss = onDismiss;
            Show();
        }

        /// <summary>
        /// The text argument is a localization key. When hiding a label, its text is left as it is.
        /// Invisible keeps the label's space in the layout.
        /// </summary>
        void updatePassErrorStatus(TextView tv, string text = "", bool isVisible = true)
        {
            if (isVisible)
            {
                tv.Text = Shared.LanguageUtils.LocalizedString(text);
            }

            tv.Visibility = isVisible ? ViewStates.Visible : ViewStates.Invisible;
        }
        void textChangeListener(EditText editText, TextView tv)
        {
            // The label is hidden only when its field becomes empty. Typing a different value
            // leaves the error shown until the next Save.
            editText.AddTextChangedListener(new OnEditTextChangeListener(() =>
            {
                if (string.IsNullOrEmpty(editText.Text))
                {
                    updatePassErrorStatus(tv, "", false);
                }
            }));
        }

        protected override void onCreateDialog(AlertDialog dialog)
        {
            // Runs on every dismissal, including Cancel and a successful save.
            dialog.SetOnDismissListener(new DialogOnDismissListener(() => onDismiss?.Invoke()));
            cancelBT.SetOnClickListener(new OnClickListener(dialog.Dismiss));
            saveBT.SetOnClickListener(new OnClickListener(() =>
            {
                // If new and repeat are both empty, mismatch is false and only the new-password
                // error shows. If new is "abc" and repeat is "", mismatch is true.
                bool noOld = string.IsNullOrEmpty(existingPassET.Text), noNew = string.IsNullOrEmpty(changePassET.Text), mismatch = repeatPassET.Text != changePassET.Text;
                updatePassErrorStatus(wrongPassTV, "PassExistingMandatory", noOld);
                updatePassErrorStatus(newPassInvalidTV, "PassNewMandatory", noNew);
                // The key depends on whether the repeat field is empty. In the "abc"/"" case this
                // shows PassRepeatMandatory rather than PassMismatch.
                updatePassErrorStatus(passMissmatchTV, string.IsNullOrEmpty(repeatPassET.Text) ? "PassRepeatMandatory" : "PassMismatch", mismatch);
                // All three labels are updated before this return, so errors that were fixed get
                // hidden even when another check fails.
                if (noOld || noNew || mismatch) return;
                // userId is null when no manager is registered or it returns no operator id. The
                // request is still sent in that case.
                var userId = SmartResolver.GetInstance<IUserLifecycleManager>()?.GetOpertorId()?.ToString();
                // The completion may come from any thread, so saveBT.Post moves the dismiss or
                // error update onto the view's UI thread. If saveAction is null, nothing further
                // happens and the dialog stays open.
                saveAction?.Invoke(new ChangePasswordRequest(userId, existingPassET.Text, changePassET.Text), succeeded => saveBT.Post(() =>
                {
                    if (succeeded) dialog.Dismiss();
                    else updatePassErrorStatus(wrongPassTV, "PassExistingIncorrect");
                }));
            }));
        }

        protected override int getViewResourceId()
        {
            return Resource.Layout.customAlertDialogChangePassword;
        }

        protected override bool cancelable()
        {
            return false;
        }

        protected override void onInflateView(View view)
        {
            saveBT = view.FindViewById<TextView>(Resource.Id.dialogOkButton); 
            cancelBT = view.FindViewById<TextView>(Resource.Id.dialogCancelButton);

            //set title text
            TextView existingTv = view.FindViewById<TextView>(Resource.Id.changePasswordExistingTV);
            TextView newPassTv = view.FindViewById<TextView>(Resource.Id.changePasswordNewPassTV);
            TextView repeatTv = view.FindViewById<TextView>(Resource.Id.changePasswordRepeatTV); 
            existingTv.Text = Shared.LanguageUtils.LocalizedString("existingPass");
            newPassTv.Text = Shared.LanguageUtils.LocalizedString("newPass");
            repeatTv.Text = Shared.LanguageUtils.LocalizedString("repeatPass");

            existingPassET = view.FindViewById<EditText>(Resource.Id.changePasswordExistingET);
            changePassET = view.FindViewById<EditText>(Resource.Id.changePasswordNewPassET);
            repeatPassET = view.FindViewById<EditText>(Resource.Id.changePasswordRepeatET);

            wrongPassTV = view.FindViewById<TextView>(Resource.Id.changePassword_invalidPassword);
            newPassInvalidTV = view.FindViewById<TextView>(Resource.Id.changePAsswordNewPassInvalid);
            passMissmatchTV = view.FindViewById<TextView>(Resource.Id.changePassword_mismatch);

            // Pairs each input with the error label it clears.
            textChangeListener(existingPassET, wrongPassTV);
            textChangeListener(changePassET, newPassInvalidTV);
            textChangeListener(repeatPassET, passMissmatchTV);


            // ViewStart follows the layout direction, so input aligns to the right in
            // right-to-left locales.
            existingPassET.TextAlignment = TextAlignment.ViewStart;
            changePassET.TextAlignment = TextAlignment.ViewStart;
            repeatPassET.TextAlignment = TextAlignment.ViewStart;
        }
    }
}

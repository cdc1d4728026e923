/*
 * Prompts for a password and reports to completionHandler whether the user confirmed and what they
 * typed. The layout is filled on the calling thread, and the dialog is wired on the UI thread. OK
 * stores the field's text and dismisses; Cancel and back presses leave false and an empty string.
 * Every dismissal reports the pair once. When the dialog appears, the password field takes focus
 * and the soft keyboard is requested.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using Android.Graphics.Drawables;
using com.mivalin.android.core.sdk.API;
using MvvmCross;
using Android.Graphics;

namespace com.mivalin.android.core.sdk
{
	public class PasswordPromptView
	{
		public void Show(SmartException exception, Action<bool, string> completionHandler)
		{

			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			var contentView = act.LayoutInflater.Inflate(Resource.Layout.customUserDialogPassword, null);

			var titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
			titleTextView.SetText(exception.message, TextView.BufferType.Spannable);

			var invalidPasswordTextView = contentView.FindViewById<TextView>(Resource.Id.invalidPasswordTextView);
			// The exception's description is used as the invalid-password line; if it is empty,
			// HideTextViewIfNecessary collapses that line.
			invalidPasswordTextView.Text = exception.description;

			var okBtn = contentView.FindViewById<Button>(Resource.Id.dialogOkButton);
			okBtn.Text = exception.okText;

            EditText passwordEditText = contentView.FindViewById<EditText>(Resource.Id.passwordEditText);


            act.RunOnUiThread(delegate {
                AlertDialog dialog = VersionCheck.GetBuilder(act);
				// Locals captured by the handlers below. A dismissal not made through OK reports
				// false and "".
				bool didConfirm = false;
				string pass = "";
				dialog.DismissEvent += (sender, e) =>
				{
					completionHandler?.Invoke(didConfirm, pass);
					// Cleared right after reporting, so the typed text is not held by the handler
					// closure.
					pass = "";
					didConfirm = false;
				};

                okBtn.Click += delegate
                {
					didConfirm = true;
					pass = passwordEditText.Text;
                    dialog.Dismiss();
                };

				Button cancelBtn = contentView.FindViewById<Button>(Resource.Id.dialogCnacelButton);
				cancelBtn.Text = exception.cancelText;
				cancelBtn.Click += delegate
                {
					didConfirm = false;
					pass = "";
                    dialog.Dismiss();
                };

                dialog.SetCanceledOnTouchOutside(false);
                dialog.SetView(contentView);
                contentView.LayoutDirection = Android.Views.LayoutDirection.Ltr;
                HideTextViewIfNecessary(new TextView[] { invalidPasswordTextView } );

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                // Runs once the dialog is visible, when the field belongs to a shown window and
                // can take focus for the keyboard request.
                dialog.ShowEvent += (sender, e) =>
                {
                    act.RunOnUiThread(() =>
                    {

                        passwordEditText.RequestFocus();

                        InputMethodManager imm =
                            (InputMethodManager)act.GetSystemService(Context.InputMethodService);

                        // Implicit marks the request as not directly made by the user.
                        imm.ShowSoftInput(passwordEditText, ShowFlags.Implicit);
                    });
                    
                };
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
                
            });
        }

        /// <summary>
        /// Collapses each view whose text is null or empty to Gone.
        /// </summary>
        private void HideTextViewIfNecessary(TextView[] textViews)
		{
			foreach (var textview in textViews)
			{
				if (string.IsNullOrEmpty(textview.Text))
					textview.Visibility = ViewStates.Gone;
			}
		}

	
	}
}

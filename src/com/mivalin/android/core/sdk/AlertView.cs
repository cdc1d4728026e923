/*
 * Shows a one-button alert for a SmartException on the activity reported by ITopActivity. Show
 * inflates the layout on the calling thread and fills the title, a bold error code and the
 * description, which it can format with messageParam. It then lets handleDialogType style the
 * button by level, asks an image provider whether to show an image, and may hide the error code
 * behind a tap on that image. Only the dialog itself is created, wired and shown inside
 * RunOnUiThread, where any dismissal calls onDismiss.
 */
using System;
using Android.Content;
using Android.App;
using Android.Widget;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk.API;
using MvvmCross;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace com.mivalin.android.core.sdk
{
	public class AlertView
	{
		public void Show(SmartException exception, string messageParam, Action onDismiss, Action<Action> innerAction)
		{
			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();

			var contentView = act.LayoutInflater.Inflate(Resource.Layout.customAlertDialogNew, null);

			var okBtn = contentView.FindViewById<Button>(Resource.Id.dialogOkButton);
            var errorCodeTV = contentView.FindViewById<TextView>(Resource.Id.dialogErrorCodeTV);

            var dialogImageView = contentView.FindViewById<ImageView>(Resource.Id.dialogImageView);

			var title = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
			var description = contentView.FindViewById<TextView>(Resource.Id.descriptionTextView);

			// The label and the code are joined into HTML so that Html.FromHtml can render the
			// code bold, e.g. code 42 becomes "label <b>42</b>".
			var errorCodeString = string.Format("{0} <b>{1}</b>", LanguageUtils.LocalizedString("errorCode"), exception.code);
			title.Text = exception.message;
            errorCodeTV.TextFormatted = Html.FromHtml(errorCodeString);
			description.Text  = exception.description;
			// messageParam fills the {0} slot of the description text; string.Format throws
			// FormatException if the description holds malformed braces.
			if (messageParam != null)
				description.Text = string.Format(description.Text, messageParam);

			// Runs after the texts are set, because the Info level hides the error-code view here.
			handleDialogType(okBtn, exception.level, errorCodeTV);

            IAndroidSmartExceptionImageProvider imageProvider = SmartResolver.GetInstance<IAndroidSmartExceptionImageProvider>();
            if (imageProvider.shouldShowImage(exception.code))
            {
                var image = imageProvider.getImageByException(exception);
                if (image != null)
                    dialogImageView.SetImageDrawable(image);

            }else
            {
                dialogImageView.Visibility = ViewStates.Gone;
            }

            // This runs after handleDialogType, so it replaces an Info dialog's Gone with
            // Invisible. Invisible keeps the code's space in the layout, and each tap on the image
            // then flips it between Visible and Invisible.
            if (!SmartResolver.GetInstance<IConfigurationFlag>().shouldShowErrorCode())
            {
                errorCodeTV.Visibility = ViewStates.Invisible;
                dialogImageView.SetOnClickListener(new OnClickListener(() =>
                {
                errorCodeTV.Visibility = (errorCodeTV.Visibility == ViewStates.Visible) ? ViewStates.Invisible : ViewStates.Visible;
                }));
            }

			// The dialog is built, wired and shown on the UI thread, while the content views were
			// inflated and filled before this point.
			act.RunOnUiThread(() => {
				AlertDialog dialog = VersionCheck.GetBuilder(act);
				// Removes the window's default background, so only the inflated content is drawn.
				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				okBtn.Click += delegate
				{
					dialog.Dismiss();
				};
				// DismissEvent fires for every dismissal, whether from the OK button or from a
				// back press, so onDismiss runs in either case.
				dialog.DismissEvent += (sender, e) =>
				{
					if (onDismiss != null)
						onDismiss();
				};
				dialog.SetCanceledOnTouchOutside(false);
                dialog.SetView(contentView);
                contentView.LayoutDirection = Android.Views.LayoutDirection.Ltr;
                HideTextViewIfNecessary(new TextView[] { description } );
                // Skips showing when the activity is already closing, so no dialog window is
                // attached to it.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
		}

		/// <summary>
		/// Maps the exception level to the OK button's background drawable. A level with no case
		/// leaves backgroundId at 0, and SetBackgroundResource(0) removes the button's background.
		/// </summary>
		private void handleDialogType(Button okBtn, ExceptionLevel type, TextView errorCodeTV)
		{
			int backgroundId = 0;
			switch (type)
			{
				case ExceptionLevel.Error:
					backgroundId = Resource.Drawable.CustomUserDialogErrorButtonBackground;
					break;
				case ExceptionLevel.Info:
					backgroundId = Resource.Drawable.CustomUserDialogInfoButtonBackground;
                    errorCodeTV.Visibility = ViewStates.Gone;
					break;
				case ExceptionLevel.Warning:
					backgroundId = Resource.Drawable.CustomUserDialogWarningButtonBackground;
					break;
			}
			okBtn.SetBackgroundResource(backgroundId);
		}

		  /// <summary>
		  /// Collapses each view whose text is null or empty to Gone, so an empty description takes
		  /// no space.
		  /// </summary>
		  private void HideTextViewIfNecessary(TextView[] textViews)
        {
            foreach(var textview in textViews)
            {
                if(string.IsNullOrEmpty(textview.Text))
                    textview.Visibility = ViewStates.Gone;
            }
        }
    }
}

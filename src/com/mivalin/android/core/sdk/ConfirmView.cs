/*
 * Shows a two-button confirmation for a SmartException and tells completionHandler whether the
 * user confirmed. Show returns without doing anything when there is no top activity or it is
 * finishing. Otherwise it fills the title, the description (optionally formatted with
 * messageParam) and the provider's image. setupButtons then decides which layout buttons act as OK
 * and Cancel, storing them in fields. On the UI thread, both buttons set a shared flag and
 * dismiss, and the dismiss handler reports that flag.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared;
using Android.Graphics.Drawables;
using com.mivalin.android.core.sdk.API;
using MvvmCross;
using Android.Graphics;
using Android.App;

namespace com.mivalin.android.core.sdk
{
    public class ConfirmView
    {
        /// <summary>
        /// Assigned by setupButtons on each Show. The UI-thread block reads cancelBtn from this
        /// field when it runs, so overlapping Show calls on one instance share these buttons.
        /// </summary>
        Button okBtn;
        Button cancelBtn;

        public void Show(SmartException exception, string messageParam, Action<bool> completionHandler, bool shouldHideCancel)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            if(act == null || act.IsFinishing)
            {
                return;
            }
            var contentView = act.LayoutInflater.Inflate(Resource.Layout.customUserDialogOkCancel, null);

            var titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
            // Spannable buffers let the text be restyled after it is set.
            titleTextView.SetText(exception.message, TextView.BufferType.Spannable);

            var description = contentView.FindViewById<TextView>(Resource.Id.descriptionTextView);
            description.SetText(exception.description, TextView.BufferType.Spannable);

            if (messageParam != null)
            {
                // Formats the plain string read back from the view, replacing {0} with
                // messageParam, and stores the result as spannable text again.
                string formattedDescription = string.Format(description.Text, messageParam);
                description.SetText(formattedDescription, TextView.BufferType.Spannable);
            }

            var dialogImageView = contentView.FindViewById<ImageView>(Resource.Id.dialogImageView);

            IAndroidSmartExceptionImageProvider imageProvider = SmartResolver.GetInstance<IAndroidSmartExceptionImageProvider>();
            if (imageProvider.shouldShowImage(exception.code))
            {
                var image = imageProvider.getImageByException(exception);
                if (image != null)
                    dialogImageView.SetImageDrawable(image);

            }
            else
            {
                dialogImageView.Visibility = ViewStates.Gone;
            }

			setupButtons(contentView);
			okBtn.Text = exception.okText;

            act.RunOnUiThread(delegate {
                AlertDialog dialog = VersionCheck.GetBuilder(act);

				// A local captured by the handlers. It starts false, so any dismissal that does
				// not come through OK, such as a back press, reports false.
				bool didConfirm = false;
				
				dialog.DismissEvent += (sender, e) =>
                {
					completionHandler?.Invoke(didConfirm);
					// Reset after reporting, so a later dismissal of this same dialog would not
					// repeat a confirm.
					didConfirm = false;
                };

				okBtn.Click += delegate
                {
					didConfirm = true;
                    dialog.Dismiss();
                };

				cancelBtn.Text = exception.cancelText;
				cancelBtn.Click += delegate
				{
					didConfirm = false;
					dialog.Dismiss();
				};

				// With Cancel gone, OK is the only button, although a back press can still dismiss
				// the dialog with false.
				if (shouldHideCancel)
					cancelBtn.Visibility = ViewStates.Gone;

                dialog.SetCanceledOnTouchOutside(false);
                dialog.SetView(contentView);
                contentView.LayoutDirection = Android.Views.LayoutDirection.Ltr;
                HideTextViewIfNecessary(new TextView[] { description });

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
                
            });
        }


        /// <summary>
        /// Override hook: returning true swaps the roles of the layout's two buttons, so the OK
        /// action lands on the button that would otherwise be Cancel.
        /// </summary>
        protected virtual bool shouldReverseButtonOrder()
        {
            return false;
        }

        private void setupButtons(View contentView)
        {
            if (shouldReverseButtonOrder())
            {
                okBtn = contentView.FindViewById<Button>(Resource.Id.dialogCnacelButton);
                cancelBtn = contentView.FindViewById<Button>(Resource.Id.dialogOkButton);
            }
            else
            {
                okBtn = contentView.FindViewById<Button>(Resource.Id.dialogOkButton);
                cancelBtn = contentView.FindViewById<Button>(Resource.Id.dialogCnacelButton);
            }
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

/*
 * Shows a rating dialog with a star bar, a comment field and three actions. Rate sends the rating
 * and comment to approveAction. Not now just closes. Don't rate stores a preference and closes.
 * The rating-change handler enables Rate only while the rating is above zero. The dialog is built
 * and shown on the calling thread without a RunOnUiThread step, so Show must be called from the UI
 * thread. The handler subscription is removed when the dialog is dismissed, just before onDismiss
 * runs.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Content;
using Android.Views;
using Shared;
using Android.Graphics.Drawables;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core.sdk
{
    public class RateView
    {
        public void Show(bool isManualRequest, Action<double, string> approveAction, Action onDismiss)
        {
            // Marked at the start of every call, before the dialog exists.
            SmartResolver.GetInstance<IApplicationLifecycleManager>().
                          GetApplicationAttributes().didShowRatingScreenInCurrentContext = true;
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.rate_view;
            View contentView = act.LayoutInflater.Inflate(res, null);

            AlertDialog builder = VersionCheck.GetBuilder(act);
            
            Button rateBtn;
            TextView notNowBtn, dontRate;
            EditText myEditText;

            rateBtn = contentView.FindViewById<Button>(Resource.Id.rateBtn);
            RatingBar ratingbar = contentView.FindViewById<RatingBar>(Resource.Id.rating);
            // IsIndicator false lets the user change the rating.
            ratingbar.IsIndicator = false;
            // Paired with the removal in the dismiss listener below.
            ratingbar.RatingBarChange += ratingBarChanged;
            myEditText = contentView.FindViewById<EditText>(Resource.Id.editText1);

            rateBtn.SetOnClickListener(new OnClickListener(() => 
            {
                // Rating is widened from float to double. The comment is passed even when empty.
                approveAction?.Invoke(ratingbar.Rating, myEditText.Text);
                if (!act.IsFinishing)
                {
                    builder.Dismiss();
                }
            }));

            notNowBtn = contentView.FindViewById<TextView>(Resource.Id.notNowTv);
            notNowBtn.SetOnClickListener(new OnClickListener(() => {
                if (!act.IsFinishing)
                {
                    builder.Dismiss();
                }
            }));
            
            dontRate = contentView.FindViewById<TextView>(Resource.Id.textView2);
            dontRate.SetOnClickListener(new OnClickListener(() => {
                // Writes show=false to the private "DONT_RATE" preferences. Commit writes
                // synchronously before the dialog closes.
                ISharedPreferencesEditor editor = Android.App.Application.Context.GetSharedPreferences("DONT_RATE", FileCreationMode.Private).Edit();
                editor.PutBoolean("show", false);
                editor.Commit();
                if (!act.IsFinishing)
                {
                    builder.Dismiss();
                }
            }));
            // A manual request hides the don't-rate option, and Gone frees its space.
            if (isManualRequest)
            {
                dontRate.Visibility = ViewStates.Gone;
            }

            // The handler is unsubscribed before onDismiss runs, so no rating events reach it
            // after the dialog closes.
            builder.SetOnDismissListener(new DialogOnDismissListener(() => { ratingbar.RatingBarChange -= ratingBarChanged; onDismiss?.Invoke(); }));
            builder.SetView(contentView);
            contentView.LayoutDirection = LayoutDirection.Locale;
            builder.SetCanceledOnTouchOutside(false);
            builder.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Unlike the button handlers, this call does not check IsFinishing.
            builder.Show();
        }

        /// <summary>
        /// Finds the Rate button by going exactly three parents up from the rating bar and
        /// searching there. Changing how deeply the bar is nested in the layout breaks this lookup.
        /// </summary>
        private void ratingBarChanged(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            RatingBar ratingBar = sender as RatingBar;
            ViewGroup parent = ratingBar.Parent as ViewGroup;
            ViewGroup parent2 = parent.Parent as ViewGroup;
            ViewGroup parent3 = parent2.Parent as ViewGroup;
            Button button = parent3.FindViewById<Button>(Resource.Id.rateBtn);
            // A rating of 0 disables Rate and gives it the rateBtnBackground color; any positive
            // rating enables it with the rateButton color.
            if (ratingBar.Rating > 0)
            {
                button.SetBackgroundColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.rateButton)));
                button.Enabled = true;
            }
            else
            {
                button.SetBackgroundColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.rateBtnBackground)));
                button.Enabled = false;
            }
        }
    }
}

/*
 * An activity for a completed transaction. On create it sets the nav bar, fonts, click handlers
 * and a delayed rating popup, then binds the view model's invoice image to a ScaleImageView and
 * its invoice bytes to InvoicePdfFile. The setter of InvoicePdfFile writes any non-empty bytes to
 * a PDF and opens a share chooser. Pausing cancels a pending rating popup, and stopping deletes
 * the entries of the internal cache directory. Back needs two presses within 1.5 seconds to close
 * the task's activities.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Runtime;
using Android.Support.V4.Content;
using System.Threading;
using System.Threading.Tasks;
using Shared;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using System.IO;
using com.mivalin.android.core.Views.Image;

namespace com.mivalin.android.core {
	[Activity(Label = "OkStatusView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class OkStatusView : MenuableActivity<OkStatusViewModel> {
		/// <summary>
		/// Starts at DateTime.MinValue, so the first back press is always far outside the interval
		/// and only shows the toast.
		/// </summary>
		DateTime lastPressTime;
		/// <summary>
		/// Window for the second back press; presses 1.2 s apart close the app, while presses 2 s
		/// apart only show the toast again.
		/// </summary>
		private const long doublePressInterval_ms = 1500;
		/// <summary>
		/// Holds the pending rating delay so OnPause or a later schedule can cancel it; it stays
		/// null until a popup is scheduled.
		/// </summary>
		private CancellationTokenSource ratingCancellationTokenSource = null;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			setNavBar();
			overrideFonts(false, null);

			Typeface theFont = FontsManager.Instance.getTypeFace(this, true);
			TextView transactionSuccess = (TextView)FindViewById(Resource.Id.transactionSuccess);
			transactionSuccess.Typeface = theFont;

			setupClickEvents();
			handleRatingPopup();

			var invoiceImageView = FindViewById<ScaleImageView>(Resource.Id.invoicepdfview);
			this.CreateBinding(invoiceImageView)
				.For(iv => iv.RawImage)
				.To<OkStatusViewModel>(vm => vm.InvoiceImage)
				.Apply();

			this.CreateBinding(this)
					.For(v => v.InvoicePdfFile)
					.To<OkStatusViewModel>(vm => vm.InvoiceFile)
					.Apply();

			// Runs after both bindings are applied, so what the view model loads flows to the
			// image view and the share setter.
			ViewModel.GetInvoiceImage();
		}

		void setupClickEvents()
		{
			var rateButton = FindViewById<TextView>(Resource.Id.rateButton);
			var shareLayout = FindViewById<RelativeLayout>(Resource.Id.shareLayout);
			safeClickImposer.Impose(shareLayout, ViewModel.GetInvoiceFile);
			safeClickImposer.Impose(rateButton, ViewModel.RateExperience);
		}

		protected override void setNavBar()
		{
			base.setNavBar();
			var backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
			backLayout.Visibility = ViewStates.Visible;
			var doneTv = FindViewById<TextView>(Resource.Id.doneTextView);
			doneTv.Text = LanguageUtils.LocalizedString("finishBtn");
			RemoveTotals();
			var title = FindViewById<TextView>(Resource.Id.titleTextView);
			title.Text = LanguageUtils.LocalizedString("invoice");

			var separatorMenu = FindViewById<View>(Resource.Id.separatorMenu);
			var separatorBack = FindViewById<View>(Resource.Id.separatorBack);
			separatorMenu.Visibility = topNavBarView.GetMenuSeparatorViewStates();
			separatorBack.Visibility = topNavBarView.GetMenuSeparatorViewStates();

			// The nav bar back area restarts from the splash screen through the view model; the
			// hardware back key goes through OnBackPressed instead.
			safeClickImposer.Impose(backLayout, ViewModel.restartFromSplashScreen);
		}

		protected override void OnStop()
		{
			base.OnStop();
			// The cache is cleared on every stop, and whether every entry was deleted is ignored.
			clearCache();
		}

		/// <summary>
		/// Deletes each top-level entry of CacheDir and returns false if any delete fails, such as
		/// a non-empty folder that File.Delete does not recurse into. A null listing or any
		/// exception lands in the catch and also gives false.
		/// </summary>
		private bool clearCache()
		{
			try {
				bool fullDeletion = true;
				Java.IO.File[] files = BaseContext.CacheDir.ListFiles();

				foreach (Java.IO.File file in files) {
					bool isDeleted = file.Delete();
					if(!isDeleted) fullDeletion = false;
				}
				return fullDeletion;
			} catch {
				return false;
			}
		}

		private void handleRatingPopup()
		{
			// Cancelling first means repeated calls leave at most one popup pending.
			ratingCancellationTokenSource?.Cancel();
			if(ViewModel.shoudShowRatePopup()) {
				ratingCancellationTokenSource = new CancellationTokenSource();
				// ContinueWith runs even when the delay is cancelled, hence the IsCanceled check.
				// The continuation runs off the UI thread, so the popup is marshalled back with
				// RunOnUiThread 12 seconds later.
				Task.Delay(TimeSpan.FromSeconds(12), ratingCancellationTokenSource.Token).ContinueWith(t => {
					if(t.IsCanceled) return;
					RunOnUiThread(showRatingPopup);
					return;
				});
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			ratingCancellationTokenSource?.Cancel();
		}

		private void ratingBarChanged(object sender, RatingBar.RatingBarChangeEventArgs e)
		{
			RatingBar bar = sender as RatingBar;
			View parentLayout = bar.Parent as View;
			View grandparentLayout = parentLayout.Parent as View;
			View greatgrandparentLayout = grandparentLayout.Parent as View;
			Button btnRate = greatgrandparentLayout.FindViewById<Button>(Resource.Id.rateBtn);
			if(bar.Rating > 0) {
				btnRate.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.rateButton)));
				btnRate.Enabled = true;
			} else {
				btnRate.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.rateBtnBackground)));
				btnRate.Enabled = false;
			}
		}

		public override void OnBackPressed()
		{
			// Does nothing once the activity is already closing, or when onInterceptBackNavigation
			// returns false.
			if(backPressed || !onInterceptBackNavigation()) return;
			var currTime = DateTime.Now;
			// A second press within doublePressInterval_ms of the last one closes this activity
			// and every activity below it in the same task.
			if((currTime - lastPressTime).TotalMilliseconds <= doublePressInterval_ms) {
				this.backPressed = true;
				this.FinishAffinity();
			}
			Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
			lastPressTime = currTime;
		}

		void share(byte[] data)
		{
			//to avoid android.os.FileUriExposedException after android 7.0
			Android.OS.StrictMode.VmPolicy.Builder builder = new Android.OS.StrictMode.VmPolicy.Builder();
			Android.OS.StrictMode.SetVmPolicy(builder.Build());

			//save invoice image
			Java.IO.File cacheFolder = this.ExternalCacheDir;
			// A fixed name, so each share overwrites the previous invoice.pdf in the external
			// cache.
			Java.IO.File invoiceImageFile = new Java.IO.File(cacheFolder, "invoice.pdf");
			string invoiceImageFilePath = invoiceImageFile.AbsolutePath;
			File.WriteAllBytes(invoiceImageFilePath, data);

			//share that invoice
			var shareIntent = new Intent(Intent.ActionSend);
			// Lets the receiving app read the content URI that is put in the stream extra.
			shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
			shareIntent.SetType("application/pdf");
			// On newer SDKs it uses a FileProvider URI with the authority of the package name plus
			// ".fileprovider". If that throws, for example when the authority is not declared, it
			// falls back to a raw file URI that the relaxed StrictMode policy above allows.
			if(VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.N)) {
				try {
					shareIntent.PutExtra(Intent.ExtraStream, FileProvider.GetUriForFile(this, PackageName + ".fileprovider", invoiceImageFile));
				} catch(Exception) {
					shareIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(invoiceImageFile));
				}	
			} else {
				shareIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(invoiceImageFile));
			}

			shareIntent.PutExtra(Intent.ExtraSubject, ViewModel.getShareSubject());
			shareIntent.PutExtra(Intent.ExtraText, ViewModel.getShareContent());
			StartActivity(Intent.CreateChooser(shareIntent, ViewModel.getShareTitle()));
		}

		/// <summary>
		/// This is the binding target: null or empty bytes are ignored, and any other value is
		/// written and shared at once. The getter reads straight from the view model.
		/// </summary>
		public byte[] InvoicePdfFile {
			get => ViewModel.InvoiceFile;
			set {
				if(value == null || value.Length == 0) return;
				share(value);
			}
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_ok_status_loading;
		}

		private void showRatingPopup() {
			// Reports the screen first, then shows the rating popup with ViewModel.AddRatingXp as
			// its callback.
			SplashScreenUtils.Instance.ReportScreen(SplashScreenApi.Common.OkStatusScreen);
			SmartPopup.Instance.ShowRate(false, ViewModel.AddRatingXp);
		}
	}
}

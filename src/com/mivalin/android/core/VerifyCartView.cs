/*
 * An activity shown while the cart is verified. It hides the back and title areas and binds the
 * view model's ShowBasketCalculationErrorPopup flag to a property that shows item errors. It shows
 * either a local HTML animation in a WebView or, with animations off, a label whose trailing dots
 * cycle every 333 ms. Pausing cancels the dot loop, and back cancels the view model's work and
 * navigates to MainViewModel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Shared;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using Android.Content.PM;
using Android.Webkit;

namespace com.mivalin.android.core {
	[Activity(Label = "VerifyCartView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class VerifyCartView : BaseView<VerifyCartViewModel> {
		/// <summary>
		/// Drives the dot loop; it is created in OnCreate, then cancelled, disposed and set to null
		/// in OnPause.
		/// </summary>
		private CancellationTokenSource cancellationToken;
		
		/// <summary>
		/// This is the binding target: true shows the error popup and resets the view model flag,
		/// so a later true fires again, while false does nothing.
		/// </summary>
		public bool ShowBasketCalculationErrorPopup {
			get => ViewModel.ShowBasketCalculationErrorPopup;
			set {
				if(value){
					showErrorListPopup();
					ViewModel.ShowBasketCalculationErrorPopup = false;
				}
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.view_verify_cart);
			setNavBar();
			cancellationToken = new CancellationTokenSource();
			
			this.CreateBinding(this)
					.For(bc => bc.ShowBasketCalculationErrorPopup)
					.To<VerifyCartViewModel>(vm => vm.ShowBasketCalculationErrorPopup)
					.Apply();

			var useAnimations = ViewModel.GetUnmutableAttributes().useAnimations;
			if(useAnimations) {
				WebView myWebView = (WebView)FindViewById(Resource.Id.verifyImageView);
				myWebView.Settings.LoadWithOverviewMode = true;
				myWebView.Settings.UseWideViewPort = true;
				myWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
				myWebView.Settings.BuiltInZoomControls = false;
				myWebView.SetScrollContainer(false);
				myWebView.HorizontalScrollBarEnabled = false;
				myWebView.VerticalScrollBarEnabled = false;
				myWebView.LoadUrl("file:///android_asset/verify_cart.html");
			} else {
				RelativeLayout imageLayout = FindViewById<RelativeLayout>(Resource.Id.RelativeVerifyingCartLayout);
				imageLayout.Visibility = ViewStates.Gone;
				animateText();
			}	

			overrideFonts(false, null);
		}

		protected override void setNavBar()
		{
			base.setNavBar();
			var backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
			backLayout.Visibility = ViewStates.Gone;
			RemoveTotals();
			var title = FindViewById<TextView>(Resource.Id.titleTextView);
			title.Visibility = ViewStates.Gone;

			var separatorMenu = FindViewById<View>(Resource.Id.separatorMenu);
			var separatorBack = FindViewById<View>(Resource.Id.separatorBack);
			separatorMenu.Visibility = topNavBarView.GetMenuSeparatorViewStates();
			separatorBack.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Each tick waits 333 ms, then on the UI thread adds a dot or resets to the localized
		/// "systemverify" text once it contains "...". The text grows "X", "X.", "X..", "X..." and
		/// then back to "X". It schedules itself again until cancelled or ViewModel.Finished.
		/// </summary>
		void animateText() {
			Task.Delay(333, cancellationToken.Token)
				.ContinueWith(t => {
					if(t.IsCanceled || ViewModel.Finished) return;
					RunOnUiThread(() => {
						var labelTv = FindViewById<TextView>(Resource.Id.systemVerifyTextView);
						if(labelTv.Text.Contains("...")) {
							labelTv.Text = LanguageUtils.LocalizedString("systemverify");
						} else {
							labelTv.Text += ".";
						}
					});
					animateText();
					return;
				});
		}

		public void showErrorListPopup() {
			SmartOrder order = ViewModel.GetSmartOrder();
			var armedErrors = order.itemErrors;
			// No popup appears when the order has no item errors.
			if(armedErrors == null || armedErrors.Count == 0) {
				return;
			}

			// On confirm, the order's own error list is cleared in place and verification restarts
			// through GoVerifyCart(true, 1).
			SmartPopup.Instance.ShowItemErrors(armedErrors, () => {
				armedErrors.Clear();
				ViewModel.GoVerifyCart(true, 1);
			});
		}

		public override void OnBackPressed()
		{
			if(backPressed) return;
			// Cancels each source in cancelSrcs before navigating, and backPressed stops a
			// repeated press from navigating twice.
			ViewModel.cancelSrcs?.ForEach(ViewModel.cancelToken);
			backPressed = true;
			SmartNavigator.Instance.Navigate<MainViewModel>(null);
			Finish();
		}

		protected override void OnPause()
		{
			base.OnPause();
			if(cancellationToken != null) {
				cancellationToken.Cancel();
				cancellationToken.Dispose();
				cancellationToken = null;
			}
			GC.Collect();
		}

		protected override void OnDestroy()
		{
			// Removes the bindings made in OnCreate before the base teardown.
			this.ClearAllBindings();
			base.OnDestroy();
		}

    }
}

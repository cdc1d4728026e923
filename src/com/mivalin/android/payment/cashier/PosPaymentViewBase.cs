using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using com.mivalin.payment.cashier.core;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.payment.cashier
{
	/// <summary>
	/// Base of the cashier payment screen: header with the total and a back control, the progress
	/// animation shown until the payment barcode is ready, and the rate popup.
	/// </summary>
	public abstract class PosPaymentViewBase<TViewModel> : MenuableActivity<TViewModel> where TViewModel : PosPaymentViewModelBase
	{
		protected bool needAnimations;
		protected WebView progressAnimationWebView;

		protected abstract int getAnimationWebViewResId();
		protected abstract int getTitleTextViewResId();
		protected abstract int getMenuSeparatorViewResId();
		protected abstract int getBackSeparatorViewResId();
		protected abstract int getBackContainerViewResId();
		protected abstract int getBackTextViewResId();
		protected abstract void overrideFonts();
		protected abstract void handleCheckoutView();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			needAnimations = ViewModel.GetUnmutableAttributes().useAnimations;
			progressAnimationWebView = FindViewById<WebView>(getAnimationWebViewResId());
			// Without animations the web view stays unloaded; handleCheckoutView hides it later.
			if (needAnimations)
			{
				progressAnimationWebView.Settings.LoadWithOverviewMode = true;
				progressAnimationWebView.Settings.UseWideViewPort = true;
				progressAnimationWebView.SetScrollContainer(false);
				progressAnimationWebView.LoadUrl("file:///android_asset/verify_cart.html");
			}
			setNavBar();
			overrideFonts();
		}

		protected override void setNavBar()
		{
			base.setNavBar();
			RemoveTotals();
			FindViewById<View>(getMenuSeparatorViewResId()).Visibility = topNavBarView.GetMenuSeparatorViewStates();
			FindViewById<View>(getBackSeparatorViewResId()).Visibility = topNavBarView.GetBackSeparatorViewStates();
			var backContainer = FindViewById<View>(getBackContainerViewResId());
			backContainer.Visibility = ViewStates.Visible;
			FindViewById<TextView>(getBackTextViewResId()).Text = LanguageUtils.LocalizedString("back");
			// Back is offered only while the view model allows leaving (no bags held).
			safeClickImposer.Impose(backContainer, () =>
			{
				if (ViewModel.CanNavigateBack)
					OnBackPressed();
			});
		}

		protected override void LoadView()
		{
			base.LoadView();
			var title = FindViewById<TextView>(getTitleTextViewResId());
			this.CreateBinding(title).For(v => v.Text).To<TViewModel>(vm => vm.Price).Apply();
		}

		/// <summary>
		/// Shows the barcode again once the order has been posted, so it matches the posted order.
		/// </summary>
		protected void SetBarcodeCallback()
		{
			ViewModel.barcodeCallback = () => RunOnUiThread(handleCheckoutView);
		}

		protected void showRatePopup()
		{
			SmartPopup.Instance.ShowRate(false, (rating, comment) => ViewModel.AddRatingXp(rating, comment));
		}
	}
}

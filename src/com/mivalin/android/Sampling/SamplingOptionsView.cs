/*
 * Activity for the sampling options screen: its two buttons call the view model's manual and scale
 * choices through the safe click imposer, and back navigation is handed to the view model.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.core;

namespace com.mivalin.android.Sampling
{
	/// <summary>
	/// Lets the sampler choose to type sample weights or read them from a scale.
	/// </summary>
	[Activity(Label = "SamplingOptionsView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SamplingOptionsView : MenuableActivity<SamplingOptionsViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			safeClickImposer.Impose(FindViewById<Button>(Resource.Id.samplingOptionManualButton), ViewModel.ManualSelected);
			safeClickImposer.Impose(FindViewById<Button>(Resource.Id.samplingOptionScaleButton), ViewModel.ScaleSelected);
			overrideFonts(false);
		}

		protected override Boolean CanShowAdminLogin()
		{
			return false;
		}

		public override void OnBackPressed()
		{
			// backPressed keeps a second press from navigating twice, and a false result from
			// onInterceptBackNavigation cancels the back handling.
			if (backPressed || !onInterceptBackNavigation())
			{
				return;
			}
			backPressed = true;
			ViewModel.GoBack();
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_sampling_options;
		}
	}
}

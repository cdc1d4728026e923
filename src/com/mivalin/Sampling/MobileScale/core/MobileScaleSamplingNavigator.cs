using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Sampling with a mobile scale: store selection when supported, then the add-sample options,
	/// then item scanning, item samples and cart tare weighing.
	/// </summary>
	public class MobileScaleSamplingNavigator : ISamplingNavigator
	{
		public void NavigateToInitialView()
		{
			if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>()?.IsSupported() ?? true)
				NavigateToStoreSelectionView();
			else if (SmartResolver.GetInstance<ISamplingOptionsNavigator>()?.IsSupported() ?? false)
				NavigateToSamplingOptionsView();
			else
				NavigateToItemScanView();
		}

		public void NavigateAsSampler()
		{
			NavigateToInitialView();
		}

		/// <summary>
		/// Ends the session; an admin or supervisor returns to the admin screens, a sampler signs out.
		/// </summary>
		public void QuitSampling()
		{
			SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
			var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
			var adminNavigator = SmartResolver.GetInstance<IAdminNavigatior>();
			if (userLifecycleManager.IsAdmin() || userLifecycleManager.IsSupervisor())
				adminNavigator.NavigateToInitialView();
			else
				adminNavigator.ExitAdmin();
		}

		public void NavigateToStoreSelectionView()
		{
			SmartNavigator.Instance.Navigate<SamplingStoreSelectionViewModel>();
		}

		public void NavigateToSamplingOptionsView()
		{
			SmartNavigator.Instance.Navigate<SamplingOptionsViewModel>();
		}

		public void NavigateToItemScanView()
		{
			SmartNavigator.Instance.Navigate(SmartResolver.GetInstance<ISamplingGetScanViewModelType>().getType());
		}

		public void NavigateToItemSamplesView()
		{
			SmartNavigator.Instance.Navigate<SamplingItemSamplesViewModel>();
		}

		public void NavigateToScanWaveView()
		{
			SmartNavigator.Instance.Navigate<SamplingScanWaveCartViewModel>();
		}
	}
}

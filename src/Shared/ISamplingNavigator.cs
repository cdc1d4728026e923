/*
 * Navigation entry points for sampling: initial view, sampler mode, quitting, store selection,
 * options, item scan, item samples and wave scan.
 */
namespace Shared
{
    public interface ISamplingNavigator
    {
		void NavigateToInitialView();
		void NavigateAsSampler();
		void QuitSampling();
		void NavigateToStoreSelectionView();
		void NavigateToSamplingOptionsView();
		void NavigateToItemScanView();
		void NavigateToItemSamplesView();
		void NavigateToScanWaveView();
	}
}

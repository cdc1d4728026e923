using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Sampling without a store step: forward goes on to the options, back leaves sampling.
	/// </summary>
	public class SamplingSkipStoreSelectionNavigator : ISamplingStoreSelectionNavigator
	{
		public bool IsSupported()
		{
			return false;
		}

		public void NavigateForeward()
		{
			SmartResolver.GetInstance<ISamplingNavigator>().NavigateToSamplingOptionsView();
		}

		public void NavigateBack()
		{
			SmartResolver.GetInstance<ISamplingNavigator>().QuitSampling();
		}
	}
}

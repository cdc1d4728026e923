using System.Collections.Generic;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Chooses how samples are added: typed in by hand, or read from a scale.
	/// </summary>
	public class SamplingOptionsViewModel : AdminMenuViewModel
	{
		public void ManualSelected()
		{
			choose(AddSampleOptionType.Manual);
		}

		public void ScaleSelected()
		{
			choose(AddSampleOptionType.Scale);
		}

		public void GoBack()
		{
			SmartResolver.GetInstance<ISamplingOptionsNavigator>().NavigateBack();
		}

		private void choose(AddSampleOptionType option)
		{
			SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType = option;
			SmartResolver.GetInstance<ISamplingOptionsNavigator>().NavigateForeward();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}
}

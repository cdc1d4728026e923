using Shared;

namespace com.mivalin.android.Sampling
{
	/// <summary>
	/// Add-sample view where the sampler types the weight.
	/// </summary>
	public interface IManualAddSampleView : IAddSampleView
	{
	}
}

using Shared;

namespace com.mivalin.android.Sampling
{
	/// <summary>
	/// Add-sample view that takes the weight from a connected scale.
	/// </summary>
	public interface IScaleAddSampleView : IAddSampleView
	{
	}
}

using System;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// The scan step of sampling is the item scan screen.
	/// </summary>
	public class SamplingGetScanViewModelType : ISamplingGetScanViewModelType
	{
		public Type getType()
		{
			return typeof(SamplingItemScanViewModel);
		}
	}
}

/*
 * Returns the System.Type to use for the sampling scan view model.
 */
using System;

namespace Shared
{
    public interface ISamplingGetScanViewModelType
	{
		Type getType();
	}
}

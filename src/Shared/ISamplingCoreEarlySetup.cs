/*
 * Sampling core setup contract with a single RegisterEssential call.
 */
using com.mivalin.devices.scale.api;
using Shared.MivaLin;

namespace Shared
{
	public interface ISamplingCoreEarlySetup
	{
		void RegisterEssential();
	}
}

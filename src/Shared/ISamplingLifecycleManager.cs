/*
 * Saved-state owner for sampling: Initialize, a check for whether it is initialized, get and set
 * of the selected BU configuration, and Reset.
 */
using Shared.MivaLin;

namespace Shared
{
	public interface ISamplingLifecycleManager : ISavedStateOwner
	{
		void Initialize();
		bool IsInitialized();

		void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration);
		SmartBUConfiguration GetSelectedBUConfiguration();
		void Reset();
	}

}

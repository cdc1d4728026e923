/*
 * Sampling setup contract with a single RegisterEssential call.
 */
namespace Shared
{
    public interface ISamplingEarlySetup
    {
		void RegisterEssential();
	}

}

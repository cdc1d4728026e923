/*
 * RegisterEssential only calls RegisterDeserializables, a virtual method that is empty here.
 */
using Shared;

namespace com.mivalin.android.Sampling
{
	public class SamplingAndroidEarlySetup : ISamplingEarlySetup
	{
		public void RegisterEssential() {
            RegisterDeserializables();
        }

		protected virtual void RegisterDeserializables() {

        }
	}
}

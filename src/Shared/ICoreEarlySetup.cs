/*
 * Early setup contract with one Initialize method whose unmutable attributes argument defaults to
 * null.
 */
using com.mivalin.devices.scale.api;
using Shared.MivaLin;

namespace Shared
{
	public interface ICoreEarlySetup
	{
		void Initialize(UnmutableAttributes unmutableAttributes = null);
	}
}

/*
 * Location manager contract with a single Start call.
 */
namespace Shared
{
	public interface ILocationManager
	{
		void Start();
	}
}

/*
 * Location manager whose Start does nothing.
 */
namespace Shared
{
	public class DummyLocationManager : ILocationManager
	{
		#region Overrides of ILocationManager

		public void Start() { }

		#endregion
	}
}

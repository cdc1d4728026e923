using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.android.devices.scale.bluetooth
{
	/// <summary>
	/// Registers the Android Bluetooth LE manager; the chooser and the sampler each get their own
	/// manager, so closing one does not drop the other's listeners.
	/// </summary>
	public class AndroidBluetoothScaleSetup
	{
		public void Initialize()
		{
			SmartResolver.RegisterType<IBluetoothManager>(() => new AndroidBluetoothManager());
		}
	}
}

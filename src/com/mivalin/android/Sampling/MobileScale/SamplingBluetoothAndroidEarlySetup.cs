namespace com.mivalin.android.Sampling.MobileScale
{
	/// <summary>
	/// Sampling early setup of the Bluetooth scale build; it adds nothing to the general one.
	/// </summary>
	public class SamplingBluetoothAndroidEarlySetup : SamplingAndroidEarlySetup
	{
	}
}

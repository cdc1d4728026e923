namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// The scale's GATT layout: the standard Weight Scale service and its Weight Measurement
	/// characteristic (a flags byte, then the weight as unsigned 16 bits little endian in 5 g steps).
	/// </summary>
	public static class BluetoothScaleAttributes
	{
		public const string SERVICE_UUID = "0000181d-0000-1000-8000-00805f9b34fb";
		public const string WEIGHT_CHARACTERISTIC_UUID = "00002a9d-0000-1000-8000-00805f9b34fb";
		public const int GRAMS_PER_UNIT = 5;
	}
}

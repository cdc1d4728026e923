/*
 * Holds the chooser popup's state as observable properties. Before any scan, the texts are empty,
 * Bluetooth counts as disabled, nothing is scanning, item selection and the scan button are off,
 * and the device list is empty.
 */
using System.Collections.ObjectModel;
using com.mivalin.devices.scale.api;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// State of the Bluetooth scale chooser popup; BluetoothScaleChooser sets it, the popup shows it.
	/// </summary>
	public class BluetoothScaleChooserModelInspector : IBluetoothDeviceChooserModelInspector
	{
		public ObservableProperty<string> Title { get; set; } = new ObservableProperty<string>("");
		public ObservableProperty<string> Subtitle { get; set; } = new ObservableProperty<string>("");
		/// <summary>
		/// Starts true, so the popup shows the disabled state until the chooser reports otherwise.
		/// </summary>
		public ObservableProperty<bool> IsBluetoothDisabled { get; set; } = new ObservableProperty<bool>(true);
		public ObservableProperty<bool> IsScanning { get; set; } = new ObservableProperty<bool>(false);
		public ObservableProperty<bool> ItemSelectionEnabed { get; set; } = new ObservableProperty<bool>(false);
		public ObservableProperty<bool> ScanButtonVisible { get; set; } = new ObservableProperty<bool>(false);
		/// <summary>
		/// The wrapper notices when the collection is replaced, and the ObservableCollection
		/// notices adds and removes inside it.
		/// </summary>
		public ObservableProperty<ObservableCollection<SmartBluetoothDevice>> Devices { get; set; } =
			new ObservableProperty<ObservableCollection<SmartBluetoothDevice>>(new ObservableCollection<SmartBluetoothDevice>());
	}
}

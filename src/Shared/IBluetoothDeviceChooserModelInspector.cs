/*
 * Observable view state for choosing a Bluetooth device. It holds a title and a subtitle, flags
 * for Bluetooth being disabled, scanning in progress, item selection being enabled and the scan
 * button being visible, and an observable collection of SmartBluetoothDevice entries. Each value
 * is wrapped in ObservableProperty.
 */
using System.Collections.ObjectModel;
using Android.App;
using com.mivalin.devices.scale.api;
using Shared.MivaLin;

namespace Shared
{
	public interface IBluetoothDeviceChooserModelInspector
	{
		ObservableProperty<string> Title { get; set; }
		ObservableProperty<string> Subtitle { get; set; }
		ObservableProperty<bool> IsBluetoothDisabled { get; set; }
		ObservableProperty<bool> IsScanning { get; set; }
		ObservableProperty<bool> ItemSelectionEnabed { get; set; }
		ObservableProperty<bool> ScanButtonVisible { get; set; }
		ObservableProperty<ObservableCollection<SmartBluetoothDevice>> Devices { get; set; }
	}
}

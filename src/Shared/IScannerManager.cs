/*
 * Scanner control contract: attach a scanned-barcode handler, start, stop, pause, resume with an
 * optional delay, toggle reading, and add manual entry, an online or offline mode and an admin
 * indicator to the scanner view.
 */
using Android.Support.V4.Util.Print;
using com.mivalin.devices.api;
using Shared.MivaLin;
using System;

namespace Shared
{

	public interface IScannerManager
	{
		bool isReading { get; }
		void Remove();
		void AttachOnScannedEvent(EventHandler<BarcodeEntryParameters> action);
		void Start();
		void Stop();
		void Resume(bool delayed = false);
		void Pause();
		void ShouldRead(bool shouldRead);
		void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null);
		void SetOnlineModeToScannerView();
		void SetOfflineModeToScannerView();
		void AddAdminIndicator();

		/// <summary>
		/// Replaces the scanner the manager works with.
		/// </summary>
		void setScanner(com.mivalin.devices.api.IScanner scanner);
	}
}

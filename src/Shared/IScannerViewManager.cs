using Shared.MivaLin;
using System;

namespace Shared
{

	/// <summary>
	/// Scanner view contract covering an admin indicator, a manual barcode button, online and
	/// offline modes, a scan animation, an initializing view, and removal.
	/// </summary>
	public interface IScannerViewManager
	{
		void addAdminIndicator();
		void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action onDismissCompletion = null);
		void SetOfflineModeToScannerView();
		void SetOnlineModeToScannerView();
		void showScanAnimation();
		void hideScanAnimation();
		void addInitalizingView();
		void removeInitializingView();

		/// <summary>
		/// The @ prefix only escapes the identifier, so callers invoke the method as remove.
		/// </summary>
		void @remove();
	}
}

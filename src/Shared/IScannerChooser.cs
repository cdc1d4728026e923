/*
 * Holds the current scanner type and changes it, either to a given type or with no argument.
 */
namespace Shared
{
	public interface IScannerChooser
	{
		ScannerType currentScannerType { get; set; }
		void changeScannerType();

		void changeScannerType(ScannerType type);
	}

}

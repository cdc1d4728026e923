/*
 * Names four kinds of barcode entry action, written in upper case.
 */
namespace Shared
{
	public enum BarcodeEntryAction
	{
		SCANNED, KEYED, SELECTED, MULTIPLY
	}
}

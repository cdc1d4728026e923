/*
 * Provides a product's id, barcode and scanned barcode as strings.
 */
namespace Shared
{
	public interface IProductParamsProvider
	{
			string getId();
			string getBarcode();
			string getScannedBarcode();
	}
}

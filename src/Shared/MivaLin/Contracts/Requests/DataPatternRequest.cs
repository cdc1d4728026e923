/*
 * Request carrying a single barcode, fixed at construction because the property is get-only.
 */
namespace Shared.MivaLin.Contracts.Requests
{
    public class DataPatternRequest
    {
        public string barcode { get; }

        public DataPatternRequest(string barcode)
        {
            this.barcode = barcode;
        }
    }
}

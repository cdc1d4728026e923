/*
 * Action handler configured through a lowercase initialize with barcode data as a string.
 */
namespace Shared {
    public interface IRecognizeDataPatternActionHandler : IActionHandlerBase {
        void initialize(string barcodeData);
    }
}

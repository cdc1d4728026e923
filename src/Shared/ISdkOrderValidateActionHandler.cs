/*
 * Action handler configured with a uuid, a wave barcode, a store code and a cart code, all
 * strings.
 */
namespace Shared {
    public interface ISdkOrderValidateActionHandler : IActionHandlerBase {
        void Initialize(string uuid, string waveBarcode, string storeCode, string cartCode);
    }
}

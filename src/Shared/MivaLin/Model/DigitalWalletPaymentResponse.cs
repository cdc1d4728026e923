/*
 * Response that adds a QR code link and a deep link to the base response.
 */
namespace Shared.MivaLin.Model
{
    public class DigitalWalletPaymentResponse : BaseResponse
    {
        public string qrCodeLink { get; set; }
        public string deepLink { get; set; }
    }
}

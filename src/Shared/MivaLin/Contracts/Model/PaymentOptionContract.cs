/*
 * Wraps one payment option type, used in a store's payment options list.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class PaymentOptionContract
    {
        public PaymentOptionsTypeContract paymentOptionsType { get; set; }
    }
}

/*
 * Handles either a default or a given payment option, and navigates back from the payment view.
 */
namespace Shared
{
    public interface IPaymentOptionsManager
    {
        void HandlePaymentOption();
        void HandlePaymentOption(PaymentOption option);
        void NavigateBackFromPaymentView();
    }
}

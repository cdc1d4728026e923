/*
 * Error-level SmartException that carries the digital-wallet-payment-failed code.
 */
namespace Shared
{
    public class DigitalWalletPaymentFailedSmartException : SmartException
    {
        public DigitalWalletPaymentFailedSmartException() : base(DigitalWalletPaymentFailedExceptionCode, ExceptionLevel.Error) { }
    }
}

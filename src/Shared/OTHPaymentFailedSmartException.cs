/*
 * SmartException raised at Error level with the OTH payment-failed code.
 */
namespace Shared
{
    public class OTHPaymentFailedSmartException : SmartException
    {
        public OTHPaymentFailedSmartException() : base(OTHPaymentFailedExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * SmartException raised at Error level with the CVV-invalid code.
 */
namespace Shared
{
    public class CreditCardCvvInvalidSmartException : SmartException
    {
        public CreditCardCvvInvalidSmartException() : base(CreditCardCvvInvalidExceptionCode, ExceptionLevel.Error) { }
    }
}

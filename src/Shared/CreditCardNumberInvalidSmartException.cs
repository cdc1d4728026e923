/*
 * SmartException raised at Error level with the card-number-invalid code.
 */
namespace Shared
{
    public class CreditCardNumberInvalidSmartException : SmartException
    {
        public CreditCardNumberInvalidSmartException() : base(CreditCardNumberInvalidExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * SmartException raised at Error level with the CVV-not-filled code.
 */
namespace Shared
{
    public class CreditCardCvvNotFilledSmartException : SmartException
    {
        public CreditCardCvvNotFilledSmartException() : base(CreditCardCvvNotFilledExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * Error-level SmartException that carries the card-number-not-filled code.
 */
namespace Shared
{
    public class CreditCardNumberNotFilledSmartException : SmartException
    {
        public CreditCardNumberNotFilledSmartException() : base(CreditCardNumberNotFilledExceptionCode, ExceptionLevel.Error) { }
    }
}

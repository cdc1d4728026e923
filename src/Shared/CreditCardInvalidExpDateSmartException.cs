/*
 * Error-level SmartException that passes the card number invalid-expiry-date code to its base.
 */
namespace Shared
{
    public class CreditCardInvalidExpDateSmartException : SmartException
    {
        public CreditCardInvalidExpDateSmartException() : base(CreditCardNumberInvalidExpDateExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * Error-level SmartException that carries the card-type-not-selected code.
 */
namespace Shared
{
    public class CreditCardTypeNotSelectedSmartException : SmartException
    {
        public CreditCardTypeNotSelectedSmartException() : base(CreditCardTypeNotSelectedExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * SmartException raised at Warning level with its invoice-not-found code.
 */
namespace Shared
{
    public class MetroInvoiceNotFoundSmartException : SmartException
    {
        public MetroInvoiceNotFoundSmartException() : base(MetroInvoiceNotFoundExceptionCode, ExceptionLevel.Warning) { }
    }
}

/*
 * SmartException raised at Error level with the history-invoice-not-found code.
 */
namespace Shared
{
    public class HistoryInvoiceNotFoundSmartException : SmartException
    {
        public HistoryInvoiceNotFoundSmartException() : base(HistoryInvoiceNotFoundExceptionCode, ExceptionLevel.Error) { }
    }
}

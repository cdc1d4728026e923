/*
 * SmartException raised at Warning level with the invoice-download-failed code.
 */
namespace Shared
{
    public class InvoiceDownloadFailedSmartException : SmartException
    {
        public InvoiceDownloadFailedSmartException() : base(InvoiceDownloadFailedExceptionCode, ExceptionLevel.Warning) { }
    }
}

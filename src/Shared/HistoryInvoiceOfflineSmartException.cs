/*
 * NetworkSmartException raised at Error level with the history network code.
 */
namespace Shared
{
    public class HistoryInvoiceOfflineSmartException : NetworkSmartException
    {
        public HistoryInvoiceOfflineSmartException() : base(HistoryNetworkExceptionCode, ExceptionLevel.Error) { }
    }
}

/*
 * SmartException raised at Info level with the no-historical-orders code.
 */
namespace Shared
{
    public class NoHistoricalOrdersSmartException : SmartException
    {
        public NoHistoricalOrdersSmartException() : base(NoHistoricalOrdersExceptionCode, ExceptionLevel.Info) { }
    }
}

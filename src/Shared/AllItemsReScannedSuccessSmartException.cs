/*
 * Info-level SmartException that carries the all-items-rescanned success code.
 */
namespace Shared
{
    public class AllItemsReScannedSuccessSmartException : SmartException
    {
        public AllItemsReScannedSuccessSmartException() : base(AllItemsReScannedSuccessExceptionCode, ExceptionLevel.Info) { }
    }
}

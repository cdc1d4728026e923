/*
 * Error-level SmartException that carries the code for an offline operation blocked in demo mode.
 */
namespace Shared
{
    public class DemoOfflineOperationIsNotAllowedSmartException : SmartException
    {
        public DemoOfflineOperationIsNotAllowedSmartException() : base(DemoOfflineOperationIsNotAllowedExceptionCode, ExceptionLevel.Error) { }
    }
}

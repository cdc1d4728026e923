/*
 * SmartException raised at Error level with the service-not-acceptable code.
 */
namespace Shared
{
    public class ServiceNotAcceptableSmartException : SmartException
    {
        public ServiceNotAcceptableSmartException() : base(ServiceNotAcceptableExceptopnCode, ExceptionLevel.Error) { }
    }
}

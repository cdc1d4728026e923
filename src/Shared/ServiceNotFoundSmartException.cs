/*
 * Error-level SmartException built with 80001, whose code is then replaced by the
 * service-not-found code.
 */
namespace Shared
{
    public class ServiceNotFoundSmartException : SmartException
    {
        public ServiceNotFoundSmartException() : base(80001, ExceptionLevel.Error)
        {
            code = ServiceNotFoundExceptopnCode;
        }
    }
}

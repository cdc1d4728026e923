/*
 * Warning-level network exception that shares the general network code.
 */
namespace Shared
{
    public class TimeOutSmartException : NetworkSmartException
    {
        public TimeOutSmartException() : base(NetworkExceptionCode, ExceptionLevel.Warning) { }
    }
}

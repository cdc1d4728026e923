/*
 * Abstract base that groups network SmartExceptions and passes on code, level and an optional
 * okKey.
 */
namespace Shared
{
    public abstract class NetworkSmartException : SmartException
    {
        public NetworkSmartException(int code, ExceptionLevel level, string okKey = null) : base(code, level, okKey) { }
    }
}

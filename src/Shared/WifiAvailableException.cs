/*
 * NetworkSmartException raised at Info level with the wifi-available code.
 */
namespace Shared
{
    public class WifiAvailableException : NetworkSmartException
    {
        public WifiAvailableException() : base(WifiAvailableExceptionCode, ExceptionLevel.Info) { }
    }
}

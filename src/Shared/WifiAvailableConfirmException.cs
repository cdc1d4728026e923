/*
 * NetworkSmartException raised at Approve level with the wifi-available code.
 */
namespace Shared
{
    public class WifiAvailableConfirmException : NetworkSmartException
    {
        public WifiAvailableConfirmException() : base(WifiAvailableExceptionCode, ExceptionLevel.Approve) { }
    }
}

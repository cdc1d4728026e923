/*
 * Approve-level network exception whose okKey is "tryAgain".
 */
namespace Shared
{
    public class NetworkTryAgainSmartException : NetworkSmartException
    {
        public NetworkTryAgainSmartException() : base(NetworkExceptionCode, ExceptionLevel.Approve, "tryAgain") { }
    }
}

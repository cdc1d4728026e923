/*
 * NetworkSmartException raised at Warning level with the scan-items-offline code.
 */
namespace Shared
{
    public class ScanItemsOfflineSmartException : NetworkSmartException
    {
        public ScanItemsOfflineSmartException() : base(ScanItemsOfflineExceptionCode, ExceptionLevel.Warning) { }
    }
}

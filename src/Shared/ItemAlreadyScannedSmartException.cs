/*
 * SmartException raised at Warning level with the item-already-scanned code.
 */
namespace Shared
{
    public class ItemAlreadyScannedSmartException : SmartException
    {
        public ItemAlreadyScannedSmartException() : base(ItemAlreadyScannedExceptionCode, ExceptionLevel.Warning) { }
    }
}

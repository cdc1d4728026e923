/*
 * SmartException raised at Error level with the hijack-with-no-items code.
 */
namespace Shared
{
    public class HijackWithNoItemsSmartException : SmartException
    {
        public HijackWithNoItemsSmartException() : base(HijackWithNoItemsExceptionCode, ExceptionLevel.Error) { }
    }
}

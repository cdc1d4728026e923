/*
 * SmartException raised at Password level, using the shared user-disabled code.
 */
namespace Shared
{
    public class AdminDisabledSmartExcpetion : SmartException
    {
        public AdminDisabledSmartExcpetion() : base(UserDisabledExceptionCode, ExceptionLevel.Password) { }
    }
}

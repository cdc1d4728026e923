/*
 * SmartException raised at Approve level with the member-not-registered code.
 */
namespace Shared
{
    public class MemberNotRegisteredException : SmartException
    {
        public MemberNotRegisteredException() : base(MemberNotRegisteredExceptionCode, ExceptionLevel.Approve) { }
    }
}

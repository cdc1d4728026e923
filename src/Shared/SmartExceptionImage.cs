/*
 * Default image policy for exception popups: every code except member-not-registered shows an
 * image, and overriding is always allowed.
 */
using Shared.MivaLin.Popups;

namespace Shared
{
    public class SmartExceptionImage : ISmartExceptionImage
    {
        public virtual bool shouldShowImage(int exceptionCode)
        {
            return exceptionCode != SmartException.MemberNotRegisteredExceptionCode;
        }

        public virtual bool shouldOverrideExceptionImage(int exception)
        {
            return true;
        }
    }
}

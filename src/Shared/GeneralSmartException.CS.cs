/*
 * SmartException raised at Error level with the general error code.
 */
namespace Shared
{
    public class GeneralSmartException : SmartException
    {
        public GeneralSmartException() : base(GeneralErrorExceptionCode, ExceptionLevel.Error) { }
    }
}

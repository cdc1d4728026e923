/*
 * Error-level SmartException that carries the missing-override-validation-reason code.
 */
namespace Shared
{
    public class MissingOverrideValidationReasonSmartException : SmartException
    {
        public MissingOverrideValidationReasonSmartException() : base(MissingOverrideValidationReasonExceptionCode, ExceptionLevel.Error) { }
    }
}

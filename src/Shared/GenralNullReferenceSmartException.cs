/*
 * Error-level SmartException. Its base is built with 80001, and the constructor body then replaces
 * code with the null-reference code.
 */
namespace Shared
{
    public class GenralNullReferenceSmartException : SmartException
    {
        public GenralNullReferenceSmartException() : base(80001, ExceptionLevel.Error)
        {
            code = GenralNullReferenceExceptionCode;
        }
    }
}

/*
 * Error-level SmartException. Its base is built with 80001, and the constructor body then replaces
 * code with the JSON-serialization code.
 */
namespace Shared
{
    public class GenralJsonSerializtionSmartException : SmartException
    {
        public GenralJsonSerializtionSmartException() : base(80001, ExceptionLevel.Error)
        {
            code = GenralJsonSerializtionExceptionCode;
        }
    }
}

/*
 * SmartException subtype that ActionHandlerBase handles as a warning; the copy constructor carries
 * over only the code, level and button texts.
 */
namespace Shared
{
    public class SmartWarning : SmartException
    {
        public SmartWarning(BaseResponse response) : base(response)
        {
        }

        public SmartWarning(SmartWarning smartWarning) : base(smartWarning.code, smartWarning.level, smartWarning.okText, smartWarning.cancelText)
        {
        }

        public SmartWarning(int code, ExceptionLevel level, string okText = null, string cancelText = null) : base(code, level, okText, cancelText)
        {
        }
    }
}

/*
 * Default input-type restriction that returns the requested type unchanged; subclasses can
 * override it.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartEdittextInputType : ISmartEdittextInputType
    {
        public virtual Android.Text.InputTypes getRestrictedInputType(Android.Text.InputTypes inputType)
        {
            return inputType;
        }
    }
}

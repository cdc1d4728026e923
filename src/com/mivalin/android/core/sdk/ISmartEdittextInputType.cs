/*
 * Maps a given Android InputTypes value to a restricted InputTypes value.
 */
using Android.Text;

namespace com.mivalin.android.core.sdk
{
    public interface ISmartEdittextInputType
    {
        InputTypes getRestrictedInputType(InputTypes editText);
    }
}

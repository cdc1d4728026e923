/*
 * Lets a control be asked to dismiss its on-screen keyboard.
 */
namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    public interface IKeyboardDismissable
    {
        void dismissKeyboard();

    }
}

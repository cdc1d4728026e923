/*
 * Permission contract: it asks for a permission only when needed and reports whether it is already
 * granted.
 */
namespace com.mivalin.android.core.sdk
{
    public interface IPermissionManager
    {
        void AskPermissionIfNeeded();
        bool HasPermission();
    }
}

/*
 * Single-method contract for whatever performs the app's unload step.
 */
namespace Shared
{
    public interface IAppUnloader
    {
        void Unload();
    }
}

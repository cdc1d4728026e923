/*
 * Single-method contract for whatever performs the app's load step.
 */
namespace Shared
{
    public interface IAppLoader
    {
        void Load();
    }
}

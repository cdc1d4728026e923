/*
 * Single-method contract for whatever performs the app's update step.
 */
namespace Shared
{
    public interface IAppUpdater
    {
        void Update();
    }
}

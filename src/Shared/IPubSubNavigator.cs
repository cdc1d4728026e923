/*
 * Navigator contract that exposes a single parameterless navigate call.
 */
namespace Shared
{
    public interface IPubSubNavigator
    {
        void navigate();
    }
}

/*
 * Navigator contract that exposes a single forward navigation call.
 */
namespace Shared
{
    public interface IMainViewNavigator
    {
        void NavigateForward();
    }
}

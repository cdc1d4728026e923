/*
 * Navigator contract that exposes a single backward navigation call.
 */
namespace Shared
{
    public interface IBaseCheckoutNavigator
    {
        void NavigateBack();
    }
}

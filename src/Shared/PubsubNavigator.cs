/*
 * Sends the user to the OK status screen.
 */
namespace Shared
{
    public class PubsubNavigator : IPubSubNavigator
    {
        public void navigate()
        {
            Shared.SmartNavigator.Instance.Navigate<OkStatusViewModel>();
        }
    }
}

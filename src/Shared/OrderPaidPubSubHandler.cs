/*
 * Paid-order push handler that hands navigation to the resolved pub-sub navigator.
 */
namespace Shared
{
    public class OrderPaidPubSubHandler : OrderPubSubBaseHandler
    {
        public override void navigate()
        {
            SmartResolver.GetInstance<IPubSubNavigator>().navigate();
        }
    }
}

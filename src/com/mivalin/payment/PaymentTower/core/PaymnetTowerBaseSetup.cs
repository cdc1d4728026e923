/*
 * Registers factories for the load-ticket handler and service agent. This must run before
 * PaymentTowerViewModel or LoadTicketActionHandler resolves them. Each factory call constructs a
 * new object, keeping per-scan state apart.
 */
using Shared;

namespace com.mivalin.payment.PaymentTower.core
{
    public class PaymnetTowerBaseSetup
    {
        public void initialize()
        {
            SmartResolver.RegisterType<ILoadTicketActionHandler>(() => {
                return new LoadTicketActionHandler();
            });
            SmartResolver.RegisterType<ILoadTicketServiceAgent>(() => {
                return new LoadTicketServiceAgent();
            });
        }
    }
}

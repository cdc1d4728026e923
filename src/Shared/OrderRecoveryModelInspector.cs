/*
 * Exposes the current order for recovery by reading and writing it through the transaction
 * lifecycle manager, which is resolved when this object is constructed; nothing is stored here.
 */
namespace Shared
{
    public class OrderRecoveryModelInspector : IOrderRecoveryModelInspector
    {
        public SmartOrder Order
        {
            get => transactionLifecycleManager.GetSmartOrder();
            set => transactionLifecycleManager.SetSmartOrder(value);
        }

        ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
    }
}

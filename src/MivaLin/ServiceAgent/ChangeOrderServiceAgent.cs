/*
 * Closes the shared change-order base over OrderResponse for the order-editing agents here.
 */
namespace MivaLin.ServiceAgent
{
    public abstract class ChangeOrderServiceAgent : Shared.ServiceAgent.ChangeOrderServiceAgentBase<Shared.OrderResponse>
    {

    }
}

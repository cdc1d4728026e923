/*
 * Initialize takes an intervention id and approver id, and returns the updated SmartOrder and
 * Shopper through callbackAction.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IApproveInterventionServiceAgent : IServiceAgentBase
    {
        void Initialize(long id, string approverId, Action<SmartOrder, Shopper> callbackAction);
    }
}

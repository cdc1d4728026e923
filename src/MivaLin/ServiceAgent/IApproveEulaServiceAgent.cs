/*
 * initialize takes a customer id and reports the resulting Shopper through completion.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IApproveEulaServiceAgent : IServiceAgentBase
    {
        void initialize(string customerId, Action<Shared.Shopper> completion);
    }
}

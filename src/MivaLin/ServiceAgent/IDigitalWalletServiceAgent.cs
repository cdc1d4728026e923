/*
 * Initialize takes an order id and hands an ExternalCheckoutDeepLink to callbackAction.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IDigitalWalletServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<ExternalCheckoutDeepLink> callbackAction);
    }
}

/*
 * Initialize takes no request data, only a callback that receives an OrderResponse.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface ICalculateWeightServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<Shared.OrderResponse> callbackAction);
    }
}

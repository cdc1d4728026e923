/*
 * Service agent contract: Initialize takes a box id and a callback that receives the weight as a
 * double.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetLiveWeightServiceAgent : IServiceAgentBase
    {
        void Initialize(string boxId, Action<double> successCallback);
    }
}

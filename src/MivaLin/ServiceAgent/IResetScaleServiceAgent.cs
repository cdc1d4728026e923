/*
 * Service agent contract: Initialize takes a box id and a success callback that receives no
 * arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IResetScaleServiceAgent : IServiceAgentBase
    {
        void Initialize(String boxId, Action SuccessCallback);
    }
}

/*
 * Service agent contract: initialize takes a uuid string and a callback that receives no
 * arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IRefreshTokenServiceAgent : IServiceAgentBase
    {
        void initialize(String uuid, Action callbackAction);
    }
}

/*
 * Service agent contract: initialize takes only a callback, which receives the key as a byte
 * array.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetPrivateKeyServiceAgent : IServiceAgentBase
    {
        void initialize(Action<byte[]> callback);
    }
}

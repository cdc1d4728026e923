/*
 * Service agent contract: Initialize takes a box id and a callback that receives the image as raw
 * bytes.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetLiveImageServiceAgent : IServiceAgentBase
    {
        void Initialize(String boxId, Action<byte[]> successCallback);
    }
}

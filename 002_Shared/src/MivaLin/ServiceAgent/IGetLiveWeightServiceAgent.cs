using com.mivalin.android.backend.sdk.ServiceAgent;
using System;
using static MivaLin.Service.GetLiveWeightService;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Initialize binds the box id and a callback that receives the live weight as a double.
    /// </summary>
    public interface IGetLiveWeightServiceAgent : IServiceAgentBase
    {
        void Initialize(string boxId, Action<double> successCallback);
    }
}

/*
 * Service agent contract: initialize takes raw barcode data and a callback that receives the
 * recognized DataPatternType.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IRecognizeDataPatternServiceAgent : IServiceAgentBase
    {
        void initialize(String barcodeData, Action<DataPatternType> callback);
    }
}

/*
 * Service-agent contract set up with a barcode and a callback that receives a Double.
 */
using MivaLin.ServiceAgent;
using System;

namespace com.mivalin.Sampling.core {
	public interface IGetWeightFromBoxServiceAgent : IServiceAgentBase 
	{
		void Initialize(String barcode, Action<Double> successCallback);
	}
}

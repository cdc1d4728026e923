/*
 * Registers factories for the sampling action handlers and service agents with SmartResolver, and
 * each lambda builds a new instance on every resolve. Because of this, the state an initialize
 * call sets on a resolved handler or agent belongs to that one request.
 */
using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.android.Sampling
{
	/// <summary>
	/// Registers the sampling action handlers and service agents. Each resolve builds a new one,
	/// so what Initialize sets is never shared between requests.
	/// </summary>
	public class SamplingSetup
	{
		public void Initialize()
		{
			SmartResolver.RegisterType<IItemWeightSignatureActionHandler>(() => new ItemWeightSignatureActionHandler());
			SmartResolver.RegisterType<ISelectedWeightSignatureActionHandler>(() => new SelectedWeightSignatureActionHandler());
			SmartResolver.RegisterType<IAddWeightSignatureActionHandler>(() => new AddWeightSignatureActionHandler());
			SmartResolver.RegisterType<IRemoveWeightSignaturesActionHandler>(() => new RemoveWeightSignaturesActionHandler());
			SmartResolver.RegisterType<IGetCartActionHandler>(() => new GetCartActionHandler());
			SmartResolver.RegisterType<IGetWeightFromBoxActionHandler>(() => new GetWeightFromBoxActionHandler());
			// SaveCartSampleActionHandler resolves an ISaveCartServiceAgent from the registration
			// below and gives it its own carts and callback, which relies on getting a fresh
			// agent.
			SmartResolver.RegisterType<ISaveCartSampleActionHandler>(() => new SaveCartSampleActionHandler());
			SmartResolver.RegisterType<IHistoricalWeightSignaturesActionHandler>(() => new HistoricalWeightSignaturesActionHandler());
			SmartResolver.RegisterType<IGetWeightFromBoxServiceAgent>(() => new GetWeightFromBoxServiceAgent());
			SmartResolver.RegisterType<ISaveCartServiceAgent>(() => new SaveCartServiceAgent());
			SmartResolver.RegisterType<IHistoricalWeightSignaturesServiceAgent>(() => new HistoricalWeightSignaturesServiceAgent());
		}
	}
}

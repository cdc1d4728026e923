using com.mivalin.payment.cashier.core;
using Shared;

namespace com.mivalin.android.payment.cashier
{
	/// <summary>
	/// Registers the cashier post-order handler and agent; each resolve builds a new one, so the
	/// order set by Initialize is never shared between posts.
	/// </summary>
	public class CashierAndroidSetup
	{
		public void Initialize()
		{
			SmartResolver.RegisterType<IPostOrderActionHandler>(() => new PostOrderActionHandler());
			SmartResolver.RegisterType<IPostOrderServiceAgent>(() => new PostOrderServiceAgent());
		}
	}
}

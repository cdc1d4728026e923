using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Fetches the retailer's own invoice of an order as image bytes.
	/// </summary>
	public interface IGetExternalInvoiceImageActionHandler : IGetInvoiceActionHandlerBase
	{
	}

	public class GetExternalInvoiceImageActionHandler : GetInvoiceActionHandlerBase, IGetExternalInvoiceImageActionHandler
	{
		protected override IGetInvoiceServiceAgentBase createServiceAgent()
		{
			return SmartResolver.GetInstance<IGetExternalInvoiceImageServiceAgent>();
		}
	}
}

using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Fetches the retailer's own invoice of an order as file bytes.
	/// </summary>
	public interface IGetExternalInvoiceFileActionHandler : IGetInvoiceActionHandlerBase
	{
	}

	public class GetExternalInvoiceFileActionHandler : GetInvoiceActionHandlerBase, IGetExternalInvoiceFileActionHandler
	{
		protected override IGetInvoiceServiceAgentBase createServiceAgent()
		{
			return SmartResolver.GetInstance<IGetExternalInvoiceFileServiceAgent>();
		}
	}
}

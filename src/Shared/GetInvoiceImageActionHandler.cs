/*
 * Invoice handler that fetches the invoice through the image service agent.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetInvoiceImageActionHandler : GetInvoiceActionHandlerBase, IGetInvoiceImageActionHandler
	{
		protected override IGetInvoiceServiceAgentBase createServiceAgent()
		{
			return SmartResolver.GetInstance<IGetInvoiceImageServiceAgent>();
		}
	} 
}

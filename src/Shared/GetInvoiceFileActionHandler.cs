/*
 * Invoice handler that fetches the invoice through the file service agent.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetInvoiceFileActionHandler : GetInvoiceActionHandlerBase, IGetInvoiceFileActionHandler
	{
		protected override IGetInvoiceServiceAgentBase createServiceAgent()
		{
			return SmartResolver.GetInstance<IGetInvoiceFileServiceAgent>();
		}
	}
}

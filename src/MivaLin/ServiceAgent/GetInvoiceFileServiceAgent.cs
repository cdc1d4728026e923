/*
 * Fetches an order's invoice file by supplying the invoice file URL for the order id to the shared
 * invoice download flow.
 */
using Shared;

namespace MivaLin.ServiceAgent
{
    public class GetInvoiceFileServiceAgent : GetInvoiceServiceAgentBase, IGetInvoiceFileServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance<IServiceUrlProvider>().GetInvoiceFileFullURL(orderId);
        }
    }
}

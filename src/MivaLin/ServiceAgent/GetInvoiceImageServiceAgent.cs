/*
 * Fetches an order's invoice image by supplying the invoice image URL for the order id to the
 * shared download flow.
 */
using Shared;

namespace MivaLin.ServiceAgent
{
    public class GetInvoiceImageServiceAgent : GetInvoiceServiceAgentBase, IGetInvoiceImageServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance<IServiceUrlProvider>().GetInvoiceImageFullURL(orderId);
        }
    }
}

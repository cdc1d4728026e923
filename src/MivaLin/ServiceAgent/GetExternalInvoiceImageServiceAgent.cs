using Shared;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Returns the retailer's own invoice image bytes for the order.
    /// </summary>
    public interface IGetExternalInvoiceImageServiceAgent : IGetInvoiceServiceAgentBase
    {
    }

    public class GetExternalInvoiceImageServiceAgent : GetInvoiceServiceAgentBase, IGetExternalInvoiceImageServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance<IServiceUrlProvider>().GetMetroInvoiceImageFullUrl(orderId);
        }
    }
}

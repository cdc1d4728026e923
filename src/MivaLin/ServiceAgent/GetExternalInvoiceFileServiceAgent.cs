using Shared;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Returns the retailer's own invoice file bytes for the order.
    /// </summary>
    public interface IGetExternalInvoiceFileServiceAgent : IGetInvoiceServiceAgentBase
    {
    }

    public class GetExternalInvoiceFileServiceAgent : GetInvoiceServiceAgentBase, IGetExternalInvoiceFileServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance<IServiceUrlProvider>().GetMetroInvoiceFileFullUrl(orderId);
        }
    }
}

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Returns the invoice image bytes for the order.
    /// </summary>
    public interface IGetInvoiceImageServiceAgent : IGetInvoiceServiceAgentBase
    {
    }
}

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Returns the invoice file bytes for the order.
    /// </summary>
    public interface IGetInvoiceFileServiceAgent : IGetInvoiceServiceAgentBase
    {
    }
}

namespace Shared
{
    /// <summary>
    /// Fetches the invoice of an order as file bytes.
    /// </summary>
    public interface IGetInvoiceFileActionHandler : IGetInvoiceActionHandlerBase
    {
    }
}

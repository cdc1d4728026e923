namespace Shared
{
    /// <summary>
    /// Fetches the invoice of an order as image bytes.
    /// </summary>
    public interface IGetInvoiceImageActionHandler : IGetInvoiceActionHandlerBase
    {
    }
}

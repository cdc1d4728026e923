/*
 * Invoice generation request for one order, carrying the client name, cpfDocumentClientName and
 * the client email. All properties stay settable after construction.
 */
namespace Shared
{
    public class GenerateInvoiceRequest
    {
        public long orderId { get; set; }
        public string clientName { get; set; }
        public string cpfDocumentClientName { get; set; }
        public string clientEmail { get; set; }

        public GenerateInvoiceRequest(long orderId, string clientName, string cpfDocumentClientName, string clientEmail)
        {
            this.orderId = orderId;
            this.clientEmail = clientEmail;
            this.cpfDocumentClientName = cpfDocumentClientName;
            this.clientName = clientName;
        }
    }
}

/*
 * Lifecycle model for one historical order: its 64-bit id, the invoice file and invoice image as
 * bytes, and flags for regular invoice use and for enabling the invoice switch.
 */
using System;

namespace Shared
{
    public interface ISelectedHistoricalOrderModelInspector : IBaseLifecycleModelInspector
    {
        Int64 OrderId { get; set; }
        Byte[] InvoiceFile { get; set; }
        Byte[] InvoiceImage { get; set; }
        Boolean UsingRegularInvoice { get; set; }
        Boolean SwitchInvoiceEnabled { get; set; }

    }
}

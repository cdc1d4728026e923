/*
 * Intervention result carrying a list of scanning errors, one entry per product.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class ScanningErrorsInterventionResultContract : AbstractInterventionResultContract
    {
        public List<ProductScanningErrorContract> productScanningErrors { get; set; }
    }
}

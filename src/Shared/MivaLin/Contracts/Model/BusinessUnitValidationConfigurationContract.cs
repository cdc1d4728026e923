/*
 * Validation configuration for a business unit, holding a single admin action.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class BusinessUnitValidationConfigurationContract
    {
        public AdminActionContract action { get; set; }
    }
}

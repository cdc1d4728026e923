/*
 * Intervention result contract for age restriction approval, adding only a numeric age.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class AgeRestrictionApprovalInterventionResultContract : AbstractInterventionResultContract
    {
        public double age { get; set; }
    }
}

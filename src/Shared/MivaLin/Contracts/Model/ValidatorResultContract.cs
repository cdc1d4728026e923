/*
 * Base validator result holding the probability, score, status and reason for the validation
 * outcome. The four empty subclasses that derive from it share these fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Shared.MivaLin.Contracts.Model
{
    public class ValidatorResultContract
    {
        public double probability { get; set; }
        public double score { get; set; }
        public ValidationStatusContract status { get; set; }
        public ValidationReasonContract validationReason { get; set; }

    }
}

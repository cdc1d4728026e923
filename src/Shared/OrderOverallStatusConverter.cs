/*
 * Reduces an order header's most recent validation to one overall status for display.
 */
using Shared.MivaLin.Model;
using System.Linq;

namespace Shared
{
    public class OrderOverallStatusConverter 
    {
        /// <summary>
        /// The first Gaussian validator result in the list is used; a fresh GaussianValidatorResult
        /// stands in when there is none. Without a validation, any validation data, or a scale
        /// response on the last data entry, the result is Other. Only FAILED validations produce a
        /// failure status, checked in this order: a scale error on the last response, then a
        /// Gaussian failure whose reason is a missing item weight (unreliable samples), then any
        /// other Gaussian failure (weight gap). For example, FAILED with no scale error and a
        /// Gaussian ItemWeightMissingValidationUnderWeight failure gives
        /// Failed_With_Unreliable_Samples.
        /// </summary>
        public OrderOverallStatus convertOverallStatus(OrderHeaderType orderHeader) 
        {
            var validation = orderHeader.validation.lastValidation;

            ValidatorResult gaussianValidatorResult = new GaussianValidatorResult();
            if (validation != null && validation.validatorResults != null)
            {
                foreach (var validatorResult in validation.validatorResults)
                {
                    if (validatorResult is GaussianValidatorResult)
                    {
                        gaussianValidatorResult = validatorResult;
                        break;
                    }
                }
            }

            if (gaussianValidatorResult == null
                || validation == null
                || validation.validationData == null
                || validation.validationData.Count == 0
                || validation.validationData.Last().scaleResponse == null)
            {
                return OrderOverallStatus.Other;
            }

            switch (validation.status)
            {
                case ValidationStatus.FAILED:
                    {
                        if (validation.validationData.Last().scaleResponse.error != null)
                        {
                            return OrderOverallStatus.Failed_With_Scale_Error;
                        }
                        
                        if (gaussianValidatorResult.status == ValidationStatus.FAILED) 
                        {
                            if (gaussianValidatorResult.validationReason == ValidationReason.ItemWeightMissingValidationOverWeight
                                || gaussianValidatorResult.validationReason == ValidationReason.ItemWeightMissingValidationUnderWeight)
                            {
                                return OrderOverallStatus.Failed_With_Unreliable_Samples;
                            }

                            return OrderOverallStatus.Failed_With_Weight_Gap;
                        }

                        // The validation failed, but not because of the Gaussian check or the
                        // scale.
                        return OrderOverallStatus.Failed_Without_Weight_Gap;
                    }
                default:
                    return OrderOverallStatus.Other;
            }
        }
    }
}

/*
 * Converts validator result contracts into model results. It checks the contract's runtime type,
 * creates the matching subclass, then copies the fields that all results share. Status and reason
 * go through two sub-converters that the constructor creates once.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidatorResultConverter
    {
        private ValidationReasonConverter validationReasonConverter;
        private ValidationStatusConverter validationStatusConverter;
        public ValidatorResultConverter()
        {
            validationReasonConverter = new ValidationReasonConverter();
            validationStatusConverter = new ValidationStatusConverter();
        }

        public List<ValidatorResult> Convert(List<ValidatorResultContract> validatorResultsContract)
        {
            if (validatorResultsContract == null)
            {
                return null;
            }

            var list = new List<ValidatorResult>();
            foreach(ValidatorResultContract validatorResultContract in validatorResultsContract)
            {
                // Null results are added here, not skipped, so the list keeps one entry per input:
                // 3 contracts with one of an unlisted type give 3 entries, one of them null.
                list.Add(Convert(validatorResultContract));
            }
            return list;
        }

        public ValidatorResult Convert(ValidatorResultContract validatorResultContract)
        {
            ValidatorResult validatorResult = null;
            if (validatorResultContract == null)
            {
                return validatorResult;
            }

            // The type checks run in this order and the first match wins, so if one contract type
            // derives from another, the more specific check must come first.
            if (validatorResultContract is GaussianValidatorResultContract)
            {
                var contract = validatorResultContract as GaussianValidatorResultContract;
                // Only the Gaussian result carries extra data, grossWeight, realWeight and stdDev;
                // the other four types take no constructor arguments.
                validatorResult = new GaussianValidatorResult(contract.grossWeight, contract.realWeight, contract.stdDev);
            }
            else if (validatorResultContract is MissingValidatorResultContract)
            {
                validatorResult = new MissingValidatorResult();
            }
            else if (validatorResultContract is ShoppingPatternsValidatorResultContract)
            {
                validatorResult = new ShoppingPatternsValidatorResult();
            }
            else if (validatorResultContract is TrustLevelValidatorResultContract)
            {
                validatorResult = new TrustLevelValidatorResult();
            }
            else if (validatorResultContract is WeightDataExtenderValidatorResultContract)
            {
                validatorResult = new WeightDataExtenderValidatorResult();
            }

            // A contract type that matched none of the checks leaves validatorResult null, so the
            // shared score, probability, status and reason are skipped and the method returns
            // null.
            if (validatorResult != null)
            {
                validatorResult.score = validatorResultContract.score;
                validatorResult.probability = validatorResultContract.probability;
                validatorResult.status = validationStatusConverter.Convert(validatorResultContract.status);
                validatorResult.validationReason = validationReasonConverter.Convert(validatorResultContract.validationReason);
            }
            return validatorResult;
        }
    }
}

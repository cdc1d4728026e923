/*
 * Converts validation details between contract and domain forms, singly or as arrays. Each detail
 * combines a probability, a success flag, possibly missing guessed items, validator results,
 * validation data and a status. Nested values are handed to four sub-converters created in the
 * constructor. The outbound single-item overload passes five values and does not pass validator
 * results.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationDetailsConverter
    {
        /// <summary>
        /// All four are created once here and only read afterwards. Creating them also builds their
        /// own nested converters, down to the action and scale error mappers.
        /// </summary>
        private GuessedItemConverter guessedItemConverter;
        private ValidationDataConverter validationDataConverter;
        private ValidationStatusConverter validationStatusConverter;
        private ValidatorResultConverter validatorResultConverter;

        public ValidationDetailsConverter()
        {
            this.guessedItemConverter = new GuessedItemConverter();
            this.validationDataConverter = new ValidationDataConverter();
            this.validationStatusConverter = new ValidationStatusConverter();
            this.validatorResultConverter = new ValidatorResultConverter();
        }

        /// <summary>
        /// Unlike the list converters in this namespace, the array overloads keep every position. A
        /// null element becomes a null entry, so [a, null] yields a two-element array with null
        /// second.
        /// </summary>
        public ValidationDetails[] Convert(ValidationDetailsContract[] validationDetailsContracts)
        {
            if(validationDetailsContracts == null)
            {
                return null;
            }

            var validationDetailsList = new ValidationDetails[validationDetailsContracts.Length];

            for(int i = 0; i < validationDetailsContracts.Length; i++)
            {
                // Indexes stay aligned, so position i of the result always corresponds to position
                // i of the input.
                validationDetailsList[i] = Convert(validationDetailsContracts[i]);
            }

            return validationDetailsList;
        }

        public ValidationDetailsContract[] Convert(ValidationDetails[] validationDetailsList)
        {
            if(validationDetailsList == null)
            {
                return null;
            }

            var validationDetailsContractList = new ValidationDetailsContract[validationDetailsList.Length];

            for(int i = 0; i < validationDetailsList.Length; i++)
            {
                validationDetailsContractList[i] = Convert(validationDetailsList[i]);
            }

            return validationDetailsContractList;
        }

        /// <summary>
        /// A null contract returns null, which the array overload stores in place.
        /// </summary>
        public ValidationDetails Convert(ValidationDetailsContract validationDetailsContract)
        {
            if(validationDetailsContract == null)
            {
                return null;
            }

            // Guessed items and validation data are lists, so null elements inside them are
            // dropped by their converters. Status goes through ValidationStatusConverter, whose
            // nullable overload keeps null as null.
            var validationDetails = new ValidationDetails
            (
                validationDetailsContract.probability,
                validationDetailsContract.isSuccessfull,
                guessedItemConverter.Convert(validationDetailsContract.possibleMissingItems),
                validatorResultConverter.Convert(validationDetailsContract.validatorResults),
                validationDataConverter.Convert(validationDetailsContract.validationData),
                validationStatusConverter.Convert(validationDetailsContract.status)
            );

            return validationDetails;
        }

        public ValidationDetailsContract Convert(ValidationDetails validationDetails)
        {
            if(validationDetails == null)
            {
                return null;
            }

            // The five arguments follow the ValidationDetailsContract constructor order. Missing
            // items and validation data lose null elements as they do inbound.
            var validationDetailsContract = new ValidationDetailsContract
            (
                validationDetails.probability,
                validationDetails.isSuccessfull,
                guessedItemConverter.Convert(validationDetails.possibleMissingItems),
                validationDataConverter.Convert(validationDetails.validationData),
                validationStatusConverter.Convert(validationDetails.status)
            );

            return validationDetailsContract;
        }
    }
}

/*
 * Converts validation data, a weight plus a scale response, between contract and domain forms,
 * singly or as lists. The list overloads call the single-item overloads per element and drop
 * nulls. The scale response is delegated to ScaleResponseConverter, which in turn delegates its
 * error.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationDataConverter
    {
        /// <summary>
        /// Set once in the constructor. Constructing it also constructs the ScaleErrorConverter it
        /// uses.
        /// </summary>
        private ScaleResponseConverter scaleResponseConverter;

        public ValidationDataConverter()
        {
            this.scaleResponseConverter = new ScaleResponseConverter();
        }

        /// <summary>
        /// Null returns null and empty returns empty. For example, [x, null] becomes a one-element
        /// list.
        /// </summary>
        public List<ValidationData> Convert(List<ValidationDataContract> validationDataContracts)
        {
            if(validationDataContracts == null)
            {
                return null;
            }

            var validationDataList = new List<ValidationData>();

            foreach(var validationDataContract in validationDataContracts)
            {
                var validationData = Convert(validationDataContract);
                // Only null elements produce null here, so this check is what removes them.
                if(validationData != null)
                {
                    validationDataList.Add(validationData);
                }
            }

            return validationDataList;
        }

        public List<ValidationDataContract> Convert(List<ValidationData> validationDataList)
        {
            if(validationDataList == null)
            {
                return null;
            }

            var validationDataContractList = new List<ValidationDataContract>();

            foreach(var validationData in validationDataList)
            {
                var validationDataContract = Convert(validationData);
                if(validationDataContract != null)
                {
                    validationDataContractList.Add(validationDataContract);
                }
            }

            return validationDataContractList;
        }

        /// <summary>
        /// A null contract returns null, which the list overload then leaves out.
        /// </summary>
        public ValidationData Convert(ValidationDataContract validationDataContract)
        {
            if(validationDataContract == null)
            {
                return null;
            }

            // The weight is copied unchanged. A null scale response stays null through
            // ScaleResponseConverter.
            var validationData = new ValidationData
            (
                validationDataContract.weight,
                scaleResponseConverter.Convert(validationDataContract.scaleResponse)
            );

            return validationData;
        }

        public ValidationDataContract Convert(ValidationData validationData)
        {
            if(validationData == null)
            {
                return null;
            }

            var validationDataContract = new ValidationDataContract
            (
                validationData.weight,
                scaleResponseConverter.Convert(validationData.scaleResponse)
            );

            return validationDataContract;
        }
    }
}

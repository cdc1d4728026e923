/*
 * Maps sample weight-signature contracts to SampleItemWeightSignature models. It copies the same
 * header fields as the header converter and adds the samples list, which SamplesConverter
 * converts. The list overload returns null for a null list and drops null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SampleItemWeightSignatureConverter
    {
        /// <summary>
        /// Created once in the constructor and reused for every signature.
        /// </summary>
        private SamplesConverter samplesConverter;

        public SampleItemWeightSignatureConverter()
        {
            samplesConverter = new SamplesConverter();
        }

        public List<SampleItemWeightSignature> Convert(List<SampleItemWeightSignatureContract> weightSignatureContracts)
        {
            if (weightSignatureContracts == null)
            {
                return null;
            }
            List<SampleItemWeightSignature> weightSignatures = new List<SampleItemWeightSignature>();
            foreach (SampleItemWeightSignatureContract weightSignatureContract in weightSignatureContracts)
            {
                SampleItemWeightSignature weightSignature = Convert(weightSignatureContract);
                if (weightSignature != null)
                {
                    weightSignatures.Add(weightSignature);
                }
            }
            return weightSignatures;
        }

        /// <summary>
        /// Virtual, and the list overload calls through it, so an override applies to lists as
        /// well.
        /// </summary>
        public virtual SampleItemWeightSignature Convert(SampleItemWeightSignatureContract weightSignatureContract)
        {
            if (weightSignatureContract == null)
            {
                return null;
            }
            return new SampleItemWeightSignature(weightSignatureContract.id, weightSignatureContract.barcode, weightSignatureContract.description, weightSignatureContract.validSamplesCount, weightSignatureContract.avgWeight, weightSignatureContract.stdDev, samplesConverter.Convert(weightSignatureContract.samples));
        }
    }
}

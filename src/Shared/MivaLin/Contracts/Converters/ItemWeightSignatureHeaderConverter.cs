/*
 * Maps weight-signature header contracts to ItemWeightSignatureHeader models. It copies id,
 * barcode, description, valid sample count, average weight and standard deviation unchanged. The
 * list overload returns null for null input and skips null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemWeightSignatureHeaderConverter : IItemWeightSignatureHeaderConverter
    {
        public List<ItemWeightSignatureHeader> Convert(List<ItemWeightSignatureHeaderContract> weightSignatureContracts)
        {
            if(weightSignatureContracts == null)
            {
                return null;
            }
            List<ItemWeightSignatureHeader> weightSignatures = new List<ItemWeightSignatureHeader>();
            foreach(ItemWeightSignatureHeaderContract weightSignatureContract in weightSignatureContracts)
            {
                ItemWeightSignatureHeader weightSignature = Convert(weightSignatureContract);
                if (weightSignature != null)
                {
                    weightSignatures.Add(weightSignature);
                }
            }
            return weightSignatures;
        }

        /// <summary>
        /// Virtual so a subclass can change how a single header is mapped. The list overload calls
        /// through this method, so an override applies to lists as well.
        /// </summary>
        public virtual ItemWeightSignatureHeader Convert(ItemWeightSignatureHeaderContract weightSignatureContract)
        {
            if(weightSignatureContract == null)
            {
                return null;
            }
            return new ItemWeightSignatureHeader(weightSignatureContract.id,weightSignatureContract.barcode, weightSignatureContract.description, weightSignatureContract.validSamplesCount, weightSignatureContract.avgWeight, weightSignatureContract.stdDev);
        }
    }
}

/*
 * Converts weight signature data extenders in both directions between contract and model. Each
 * extender carries vsc, samples, average weight, standard deviation and learned reliability. The
 * scalar fields are copied, while samples and reliability go through a SamplesConverter and a
 * ReliabilityConverter. Both are created once in the constructor and shared by all four methods.
 * The list overloads delegate to the single-item ones, so every conversion follows the same null
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class WeightSignatureDataExtenderConverter
    {
        private SamplesConverter samplesConverter;
        private ReliabilityConverter reliabilityConverter;

        public WeightSignatureDataExtenderConverter()
        {
            this.samplesConverter = new SamplesConverter();
            this.reliabilityConverter = new ReliabilityConverter();
        }


        /// <summary>
        /// A null list gives null. Null elements are dropped, so a three-entry list with one null
        /// converts to two extenders in the same order.
        /// </summary>
        public List<WeightSignatureDataExtender> Convert(List<WeightSignatureDataExtenderContract> dataExtenderContracts)
        {
            if(dataExtenderContracts == null)
            {
                return null;
            }

            List<WeightSignatureDataExtender> dataExtenders = new List<WeightSignatureDataExtender>();
            foreach (WeightSignatureDataExtenderContract dataExtenderContract in dataExtenderContracts)
            {
                WeightSignatureDataExtender dataExtender = Convert(dataExtenderContract);
                if(dataExtender != null)
                {
                    dataExtenders.Add(dataExtender);
                }
            }

            return dataExtenders;
        }

        /// <summary>
        /// Same rules in the reverse direction: null gives null, and null elements are skipped.
        /// </summary>
        public List<WeightSignatureDataExtenderContract> Convert(List<WeightSignatureDataExtender> dataExtenders)
        {
            if (dataExtenders == null)
            {
                return null;
            }

            List<WeightSignatureDataExtenderContract> dataExtenderContracts = new List<WeightSignatureDataExtenderContract>();
            foreach (WeightSignatureDataExtender dataExtender in dataExtenders)
            {
                WeightSignatureDataExtenderContract dataExtenderContract = Convert(dataExtender);
                if (dataExtenderContract != null)
                {
                    dataExtenderContracts.Add(dataExtenderContract);
                }
            }

            return dataExtenderContracts;
        }

        /// <summary>
        /// Null gives null. The constructor arguments are positional, and avgWeight and stdDev sit
        /// side by side. If they share a type, swapping them would compile without error, so keep
        /// this order aligned with the constructor.
        /// </summary>
        public WeightSignatureDataExtender Convert(WeightSignatureDataExtenderContract dataExtenderContract)
        {
            if (dataExtenderContract == null)
            {
                return null;
            }

            return new WeightSignatureDataExtender(dataExtenderContract.vsc, 
                this.samplesConverter.Convert(dataExtenderContract.samples), dataExtenderContract.avgWeight, dataExtenderContract.stdDev,
                this.reliabilityConverter.Convert(dataExtenderContract.learnedReliability));
        }

        /// <summary>
        /// Mirrors the forward conversion field by field, so a field added to one direction needs
        /// adding to the other.
        /// </summary>
        public WeightSignatureDataExtenderContract Convert(WeightSignatureDataExtender dataExtender)
        {
            if(dataExtender == null)
            {
                return null;
            }

            return new WeightSignatureDataExtenderContract(dataExtender.vsc,
                this.samplesConverter.Convert(dataExtender.samples), dataExtender.avgWeight, dataExtender.stdDev,
                this.reliabilityConverter.Convert(dataExtender.learnedReliability));
        }
    }
}

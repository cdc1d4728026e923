/*
 * Converts weight samples between contract and domain forms, singly or as lists. The list
 * overloads call the single-item overloads for every element and drop nulls. Id, weight, sampler
 * id, item id, outlier flag and last update time are copied unchanged.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SamplesConverter
    {
        /// <summary>
        /// Null returns null and an empty list returns an empty list. For example, three contracts
        /// with one null yield a two-element list.
        /// </summary>
        public List<Sample> Convert(List<SampleContract> sampleContracts)
        {
            if(sampleContracts == null)
            {
                return null;
            }

            var samples = new List<Sample>();

            foreach(var sampleContract in sampleContracts)
            {
                var sample = Convert(sampleContract);
                // Null only comes back for a null element, so no non-null sample is ever discarded
                // here.
                if(sample != null)
                {
                    samples.Add(sample);
                }
            }

            return samples;
        }

        public List<SampleContract> Convert(List<Sample> samples)
        {
            if(samples == null)
            {
                return null;
            }

            var sampleContracts = new List<SampleContract>();

            foreach(var sample in samples)
            {
                var sampleContract = Convert(sample);
                if(sampleContract != null)
                {
                    sampleContracts.Add(sampleContract);
                }
            }

            return sampleContracts;
        }

        /// <summary>
        /// A null contract returns null, which the list overload then omits.
        /// </summary>
        public Sample Convert(SampleContract sampleContract)
        {
            if(sampleContract == null)
            {
                return null;
            }

            // Fields are passed positionally in the same order in both directions, so the Sample
            // and SampleContract constructors must agree.
            var sample = new Sample(sampleContract.id, sampleContract.weight, sampleContract.samplerId,
                sampleContract.itemId, sampleContract.outlier, sampleContract.lastUpdateTime);

            return sample;
        }

        public SampleContract Convert(Sample sample)
        {
            if(sample == null)
            {
                return null;
            }

            var sampleContract = new SampleContract(sample.id, sample.weight, sample.samplerId, sample.itemId,
                sample.outlier, sample.lastUpdateTime);

            return sampleContract;
        }
    }
}

/*
 * Carries an item's learned weight signature: the raw samples, their average and standard
 * deviation, a learned reliability and a vsc string. SampleContract describes one sample as a
 * weight, a sampler id, an item id, an outlier flag and an optional update time.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model{
public class WeightSignatureDataExtenderContract {
		public string vsc { get; set; }
		public List<SampleContract> samples { get; set; }
		public double avgWeight { get; set; }
		public double stdDev { get; set; }
		public ReliabilityContract learnedReliability { get; set; }

		public WeightSignatureDataExtenderContract() { }

		public WeightSignatureDataExtenderContract(string vsc, List<SampleContract> samples, double avgWeight, double stdDev, ReliabilityContract learnedReliability) {
			this.vsc = vsc;
			this.samples = samples;
			this.avgWeight = avgWeight;
			this.stdDev = stdDev;
			this.learnedReliability = learnedReliability;
		}
	}

public class SampleContract {
		public long? id { get; set; }
		public double weight { get; set; }
		public long? samplerId { get; set; }
		public string itemId { get; set; }
		/// <summary>
		/// Samples flagged as outliers stay in the list, because this class does no filtering.
		/// </summary>
		public bool outlier { get; set; }
		public long? lastUpdateTime { get; set; }

		public SampleContract() { }

		public SampleContract(long? id, double weight, long? samplerId, string itemId, bool outlier, long? lastUpdateTime)
		{
			this.id = id;
			this.weight = weight;
			this.samplerId = samplerId;
			this.itemId = itemId;
			this.outlier = outlier;
			this.lastUpdateTime = lastUpdateTime;
		}
}
}

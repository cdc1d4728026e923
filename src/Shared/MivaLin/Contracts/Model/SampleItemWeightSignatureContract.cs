/*
 * Weight signature header that also carries its individual weight samples.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class SampleItemWeightSignatureContract : ItemWeightSignatureHeaderContract {
		public List<SampleContract> samples { get; set; }

		public SampleItemWeightSignatureContract() { }
	}
}

/*
 * Summarises a weight signature: id, barcode and description, a valid sample count, an average
 * weight and a standard deviation. SampleItemWeightSignatureContract adds the samples themselves.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class ItemWeightSignatureHeaderContract
    {
        public string id {get; set;}
        public string barcode { get; set; }
        public string description { get; set; }
        public int validSamplesCount { get; set; }
        public double avgWeight { get; set; }
        public double stdDev { get; set; }

        public ItemWeightSignatureHeaderContract() { }

    }
}

/*
 * Response holding one item's weight signature sample contract.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ItemWeightSignatureSamplesResponse : BaseResponse
    {
        public SampleItemWeightSignatureContract itemWeightSignatureSampleType { get; set; }
    }
}

/*
 * Response carrying the data pattern type as a contract enum value.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class DataPatternResponse : BaseResponse
    {
        public DataPatternContract dataPatternType { get; set; }
    }
}

/*
 * Text and rank pair mapped to the lowercase JSON names "text" and "rank".
 */
using Newtonsoft.Json;

namespace Shared
{
    public class SmartOrderRateDto
    {
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "rank")]
        public double Rank { get; set; }
    }
}

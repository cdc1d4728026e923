/*
 * Data holder for a sampler and its store, with toObj to read one from JSON text.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class Sampler
    {
        public long     id              { get; set; }
        public string   name            { get; set; }
        public long     samplesCount    { get; set; }
        public string   uuid            { get; set; }
        public Store    store           { get; set; }

        public static Sampler toObj(string json)
        {
            // Json.NET matches JSON property names to these members case-insensitively by default.
            return JsonConvert.DeserializeObject<Sampler>(json) as Sampler;
        }
    }
}

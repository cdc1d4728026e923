using Newtonsoft.Json.Linq;

namespace Shared
{
    /// <summary>
    /// This class helps converting JSON content based on key&amp;value. It doesn't care about Nested Json or attaching
    /// The new content to the corresponding object, so the order of keys matters.
    /// The method expects that the content to be converted exists already and the next key is a node not a leaf
    /// </summary>
    public class JsonConverter
    {
        /// <summary>
        /// Walks keys as nested object nodes and sets the last key to a string value. Every
        /// intermediate key must exist, or the indexer on the missing token throws.
        /// </summary>
        public static string convert(string json, string[] keys, string value)
        {
            var jsonObject = JObject.Parse(json);
            JToken parent = jsonObject;
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                if (i == keys.Length - 1)
                {
                    // Reached final key
                    parent[key] = value;
                }
                else
                {
                    parent = parent[key];
                }
            }
            // Newlines are replaced so the output fits on a single log line.
            return jsonObject.ToString().Replace('\n', ' ');
        }
    }
}

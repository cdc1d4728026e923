/*
 * Makes a deep copy by serializing the source to JSON and deserializing it with the same settings,
 * so the copy shares no references with the source.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Shared
{
    public static class CloneUtils
    {
        public static T Clone<T>(T source)
        {
            // The type check comes before the null check, so a null source of a non-serializable
            // type still throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            var settings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false },
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                TypeNameHandling = TypeNameHandling.Auto,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
            };
            // Passing typeof(T) as the declared type lets TypeNameHandling.Auto write a type name
            // only where a runtime type differs from its declared type, so derived instances come
            // back as their own types.
            string json = JsonConvert.SerializeObject(source, typeof(T), settings);
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}

/*
 * Lets Newtonsoft.Json read and write enum and nullable-enum values. Reading accepts a string that
 * matches a member name ignoring case, or an integer equal to a defined value. Any other token
 * falls back to the member named ClientUnknown, or else to the first name Enum.GetNames returns;
 * when the target is nullable it falls back to null instead. Writing emits the value's ToString
 * text, so output carries names rather than numbers.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Json
{
    public class EnumJsonConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            var type = isNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            return type.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var isNullable = isNullableType(objectType);
            var type = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;
            var names = Enum.GetNames(type);

            if (reader.TokenType == JsonToken.String)
            {
                var enumText = reader.Value.ToString();

                if (!string.IsNullOrEmpty(enumText))
                {
                    // The name match ignores case: "red" and "RED" both resolve to a member
                    // declared as Red, and the declared name is what gets parsed.
                    var match = names.Where(n => string.Equals(n, enumText, StringComparison.OrdinalIgnoreCase))
                                     .FirstOrDefault();
                    if (match != null)
                        return Enum.Parse(type, match);
                }
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                var enumVal = Convert.ToInt32(reader.Value);
                // Enum.GetValues is cast to int[], so this path expects an int-backed enum. An
                // integer such as 7 that no member defines falls through to the fallback below.
                if (((int[])Enum.GetValues(type)).Contains(enumVal))
                {
                    return Enum.Parse(type, enumVal.ToString());
                }
            }

            // Reached for null tokens, empty or unknown strings, undefined integers and any other
            // token type.
            if (!isNullable)
            {
                var match = names.Where(n => string.Equals(n, "ClientUnknown", StringComparison.OrdinalIgnoreCase))
                                   .FirstOrDefault();
                if (match == null)
                {
                    match = names.First();
                }
                return Enum.Parse(type, match);
            }
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        private bool isNullableType(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
    }
}

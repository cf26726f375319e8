/*
 * Converts a TimberGrade to JSON in one of two forms. A standard grade is written as its Name
 * string, and a custom grade is written as a full CustomTimberGrade object. On reading, a string
 * token is resolved by name against StandardTimberGrade.GetAll(), and any other token is
 * deserialized as CustomTimberGrade with the same options.
 */
using DaldaVo.Library.V6.Models.Materials.Timber;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.JsonConverters
{
    internal class TimberGradeConverter : JsonConverter<TimberGrade>
    {
        public override bool CanConvert(Type type)
        {
            // CustomTimberGrade and its subtypes are excluded, so when the custom branches call
            // back into the serializer with the same options, this converter is not picked for
            // that type.
            return typeof(TimberGrade).IsAssignableFrom(type) && !typeof(CustomTimberGrade).IsAssignableFrom(type);
        }

        public override TimberGrade? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return ReadAsStandardTimberGrade(ref reader);
            }

            return JsonSerializer.Deserialize<CustomTimberGrade>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, TimberGrade value, JsonSerializerOptions options)
        {
            if (value is CustomTimberGrade customTimberGrade)
            {
                JsonSerializer.Serialize(writer, customTimberGrade, options);
            }
            else if (value is StandardTimberGrade)
            {
                // Only the name is written, and reading it resolves back to the listed instance.
                writer.WriteStringValue(value.Name);
            }
        }

        private StandardTimberGrade ReadAsStandardTimberGrade(ref Utf8JsonReader reader)
        {
            string? value = reader.GetString();

            // The match is exact and case-sensitive, and when names repeat, the first entry in
            // GetAll() order wins.
            StandardTimberGrade? standardTimberGrade = StandardTimberGrade.GetAll().ToList().Find(item => item.Name == value);

            if (standardTimberGrade == null)
            {
                throw new Exception($"No standard timber grade named {value} found");
            }

            return standardTimberGrade;
        }
    }
}

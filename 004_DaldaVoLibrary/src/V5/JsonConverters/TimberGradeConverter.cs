/*
 * Serializes timber grades in two shapes: a standard grade as its name string, a custom grade as a
 * full JSON object through the regular serializer. CanConvert excludes CustomTimberGrade, so the
 * nested Serialize and Deserialize calls for that type do not re-enter this converter. Read picks
 * the shape from the current token type.
 */
using DaldaVo.Library.V5.Models.Materials.Timber;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V5.JsonConverters
{
    internal class TimberGradeConverter : JsonConverter<TimberGrade>
    {
        public override bool CanConvert(Type type) => typeof(TimberGrade).IsAssignableFrom(type) && !typeof(CustomTimberGrade).IsAssignableFrom(type);

        public override TimberGrade? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return ReadAsStandardTimberGrade(ref reader);
            }
            else
            {
                // Any token other than a string, such as an object or null, goes to custom grade
                // deserialization.
                return JsonSerializer.Deserialize<CustomTimberGrade>(ref reader, options);
            }
        }

        public override void Write(Utf8JsonWriter writer, TimberGrade value, JsonSerializerOptions options)
        {
            if (value is CustomTimberGrade customGrade)
            {
                JsonSerializer.Serialize(writer, customGrade, options);
            }
            else if (value is StandardTimberGrade)
            {
                writer.WriteStringValue(value.Name);
            }
        }

        private StandardTimberGrade ReadAsStandardTimberGrade(ref Utf8JsonReader reader)
        {
            var name = reader.GetString();
            // The name must match exactly (case-sensitive), and the first match in GetAll order
            // wins.
            var standardGrade = StandardTimberGrade.GetAll().ToList().Find(item => item.Name == name);
            if (standardGrade is null)
            {
                // An unknown name throws instead of returning null.
                throw new Exception($"No standard timber grade named {name} found");
            }
            return standardGrade;
        }
    }
}

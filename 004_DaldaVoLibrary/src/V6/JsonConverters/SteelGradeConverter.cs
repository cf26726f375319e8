/*
 * Converts a SteelGrade to JSON in one of two forms. A standard grade is written as its Name
 * string, and a custom grade is written as a full CustomSteelGrade object. On reading, a string
 * token is resolved against StandardSteelGrade.GetAll() by name, and any other token is
 * deserialized as CustomSteelGrade.
 */
using DaldaVo.Library.V6.Models.Materials.Steel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.JsonConverters
{
    internal class SteelGradeConverter : JsonConverter<SteelGrade>
    {
        public override bool CanConvert(Type type)
        {
            return typeof(SteelGrade).IsAssignableFrom(type);
        }

        public override SteelGrade? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return ReadAsStandardSteelGrade(ref reader);
            }

            return JsonSerializer.Deserialize<CustomSteelGrade>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, SteelGrade value, JsonSerializerOptions options)
        {
            if (value is CustomSteelGrade customSteelGrade)
            {
                JsonSerializer.Serialize(writer, customSteelGrade, options);
            }
            else if (value is StandardSteelGrade)
            {
                // Writing only the name keeps files small and means a standard grade comes back as
                // the listed instance.
                writer.WriteStringValue(value.Name);
            }
        }

        private StandardSteelGrade ReadAsStandardSteelGrade(ref Utf8JsonReader reader)
        {
            string? value = reader.GetString();

            // The lookup is an exact, case-sensitive match on Name, and an unknown name ends in
            // the exception below.
            StandardSteelGrade? standardSteelGradeClass = StandardSteelGrade.GetAll().ToList().Find(item => item.Name == value);

            if (standardSteelGradeClass == null)
            {
                throw new Exception($"No standard steel grade named {value} found");
            }

            return standardSteelGradeClass;
        }
    }
}

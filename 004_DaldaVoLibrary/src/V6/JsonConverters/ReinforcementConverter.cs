/*
 * Converts a Reinforcement to JSON in one of two forms. A standard reinforcement is written as its
 * Name string and restored by looking that name up in StandardReinforcement.GetAll(). A custom one
 * is written as a full object. When reading, the JSON token type decides the path: a string means
 * standard, and anything else is deserialized as CustomReinforcement.
 */
using DaldaVo.Library.V6.Models.Materials.Concrete;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.JsonConverters
{
    internal class ReinforcementConverter : JsonConverter<Reinforcement>
    {
        public override bool CanConvert(Type type)
        {
            return typeof(Reinforcement).IsAssignableFrom(type);
        }

        public override Reinforcement? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return ReadAsStandardReinforcement(ref reader);
            }

            return JsonSerializer.Deserialize<CustomReinforcement>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, Reinforcement value, JsonSerializerOptions options)
        {
            if (value is CustomReinforcement customReinforcement)
            {
                JsonSerializer.Serialize(writer, customReinforcement, options);
            }
            else if (value is StandardReinforcement)
            {
                // Only the name is stored, so reading the file gives back the instance from the
                // GetAll() list.
                writer.WriteStringValue(value.Name);
            }
        }

        private StandardReinforcement ReadAsStandardReinforcement(ref Utf8JsonReader reader)
        {
            string? value = reader.GetString();

            // The match is an exact, case-sensitive comparison with ==, and if two entries share a
            // name, Find returns the first.
            StandardReinforcement? standardReinforcement = StandardReinforcement.GetAll().ToList().Find(item => item.Name == value);

            if (standardReinforcement == null)
            {
                throw new Exception($"No standard Concrete Strength Class named {value} found");
            }

            return standardReinforcement;
        }
    }
}

/*
 * Reads and writes a LoadCombination as a wrapper object {"Type": n, "Value": {...}}, where n
 * picks the concrete class. Write chooses 1 for SLSLoadCombination and 0 for anything else. Read
 * expects exactly that shape in that order, hands the inner object to the matching class, and
 * rejects anything left after it.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.JsonConverters
{
    public class LoadCombinationConverter : JsonConverter<LoadCombination>
    {
        /// <summary>
        /// The numeric values of these members are the on-disk discriminator, so renumbering them
        /// breaks files that were already written.
        /// </summary>
        private enum LoadCombinationTypes
        {
            Default = 0,
            SLSLoadCombination = 1
        }

        public override bool CanConvert(Type type)
        {
            return typeof(LoadCombination).IsAssignableFrom(type);
        }

        public override LoadCombination? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }

            // Read the type property
            if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Type")
            {
                throw new JsonException();
            }
            if (!reader.Read() || reader.TokenType != JsonTokenType.Number)
            {
                throw new JsonException();
            }
            // Any integer casts without error, so a value such as 5 gets past here and only fails
            // at the switch's default branch.
            LoadCombinationTypes type = (LoadCombinationTypes)reader.GetInt32();

            // Read the value property
            if (!reader.Read() || reader.GetString() != "Value")
            {
                throw new JsonException();
            }
            if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }

            LoadCombination? loadCombination;
            // The reader sits on the inner StartObject here, and Deserialize consumes that whole
            // object and stops on its matching EndObject.
            switch (type)
            {
                case LoadCombinationTypes.Default:
                    loadCombination = JsonSerializer.Deserialize<LoadCombination>(ref reader);
                    break;
                case LoadCombinationTypes.SLSLoadCombination:
                    loadCombination = JsonSerializer.Deserialize<SLSLoadCombination>(ref reader);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Move to the next property/end object
            if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException();
            }

            // An inner value that deserializes to null is rejected instead of returned.
            if (loadCombination == null)
            {
                throw new JsonException();
            }

            return loadCombination;
        }

        public override void Write(Utf8JsonWriter writer, LoadCombination value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // Write the type
            if (value is SLSLoadCombination slsLoadCombination)
            {
                writer.WriteNumber("Type", (int)LoadCombinationTypes.SLSLoadCombination);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, slsLoadCombination);
            }
            else
            {
                writer.WriteNumber("Type", (int)LoadCombinationTypes.Default);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, value);
            }

            writer.WriteEndObject();
        }
    }
}

/*
 * Converts a SupportCondition to a flat object {"Type": n} and adds "SpringStiffness" when the
 * value is a SpringSupportCondition. Read parses the Type number first and lets it decide the
 * class. Spring builds a SpringSupportCondition from the stiffness that must come next, and every
 * other type builds a SupportCondition flagged by whether it is Fixed. The reader must then be on
 * the closing brace.
 */
using DaldaVo.Library.V6.Enums;
using DaldaVo.Library.V6.Models.Supports;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.JsonConverters
{
    public class SupportConditionConverter : JsonConverter<SupportCondition>
    {
        public override bool CanConvert(Type type)
        {
            return typeof(SupportCondition).IsAssignableFrom(type);
        }

        public override SupportCondition? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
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
            // The cast accepts any integer, and numbers that match no enum member fall through to
            // the non-spring branch.
            SupportConditionType type = (SupportConditionType)reader.GetInt32();

            SupportCondition? supportCondition;
            if (type == SupportConditionType.Spring)
            {
                // Read the value property
                if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "SpringStiffness")
                {
                    throw new JsonException();
                }
                if (!reader.Read() || reader.TokenType != JsonTokenType.Number)
                {
                    throw new JsonException();
                }
                double springStiffness = reader.GetDouble();

                supportCondition = new SpringSupportCondition(springStiffness);
            }
            else
            {
                // The constructor flag is true only for Fixed, so every other non-spring type,
                // undefined numbers included, is built with false.
                supportCondition = new SupportCondition(type == SupportConditionType.Fixed);
            }

            // Move to the next property/end object
            if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException();
            }

            return supportCondition;
        }

        public override void Write(Utf8JsonWriter writer, SupportCondition value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // Type is always written first, which matches the order Read requires.
            writer.WriteNumber("Type", (int)value.Type);

            if (value is SpringSupportCondition springSupportCondition)
            {
                writer.WriteNumber("SpringStiffness", springSupportCondition.SpringStiffness);
            }

            writer.WriteEndObject();
        }
    }
}

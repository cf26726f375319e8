/*
 * Converts SupportCondition objects to and from a flat JSON object with a numeric "Type" first,
 * followed by "SpringStiffness" only for spring supports. Read requires that exact property order
 * and throws JsonException on any deviation, and Write emits the same layout. Non-spring types are
 * rebuilt from a boolean that is true only for Fixed.
 */
using DaldaVo.Library.V5.Enums;
using DaldaVo.Library.V5.Models.Supports;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V5.JsonConverters
{
    public class SupportConditionConverter : JsonConverter<SupportCondition>
    {
        public override bool CanConvert(Type type) => typeof(SupportCondition).IsAssignableFrom(type);

        public override SupportCondition Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject) throw new JsonException();
            // Property order matters: {"SpringStiffness":5,"Type":2} fails here because "Type"
            // must be the first property.
            if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Type") throw new JsonException();
            if (!reader.Read() || reader.TokenType != JsonTokenType.Number) throw new JsonException();
            // The cast does not check the number against the enum, so an undefined value such as
            // 99 falls into the non-spring branch as a non-fixed support.
            var type = (SupportConditionType)reader.GetInt32();
            SupportCondition result;
            if (type == SupportConditionType.Spring)
            {
                if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "SpringStiffness") throw new JsonException();
                if (!reader.Read() || reader.TokenType != JsonTokenType.Number) throw new JsonException();
                var spring = reader.GetDouble();
                result = new SpringSupportCondition(spring);
            }
            else
                result = new SupportCondition(type == SupportConditionType.Fixed);
            // Rejects any extra property, so a spring object with a third member throws here.
            if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject) throw new JsonException();
            return result;
        }
        public override void Write(Utf8JsonWriter writer, SupportCondition value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteNumber("Type", (int)value.Type);
            // Stiffness is written only for the spring subclass, which matches Read expecting it
            // exactly when Type is Spring.
            if (value is SpringSupportCondition spring) writer.WriteNumber("SpringStiffness", spring.SpringStiffness);
            writer.WriteEndObject();
        }
    }
}

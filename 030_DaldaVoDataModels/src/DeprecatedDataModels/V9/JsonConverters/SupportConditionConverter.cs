/*
 * Serializes a SupportCondition as {"Type": n}, where n is the integer SupportConditionType, and
 * adds "SpringStiffness" for spring supports. Read accepts only that exact property order and
 * count. It rebuilds either a SpringSupportCondition from the stiffness or a plain
 * SupportCondition flagged as fixed or not.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
internal class SupportConditionConverter : JsonConverter<SupportCondition>
{
    public override bool CanConvert(Type type)
    {
        return typeof(SupportCondition).IsAssignableFrom(type);
    }

    public override SupportCondition? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Check for {
        if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Check for "Type"
        if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Type") { throw new JsonException(); }

        // Check for type option
        if (!reader.Read() || reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }

        SupportCondition result;

        var type = (SupportConditionType)reader.GetInt32();

        // Only the Spring type consumes a second property. For any other type the next token must
        // be the closing brace, so a stray SpringStiffness on a fixed support is rejected.
        if (type == SupportConditionType.Spring)
        {
            // Check for "SpringStiffness"
            if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "SpringStiffness") { throw new JsonException(); }

            // Check for the stiffness value
            if (!reader.Read() || reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }

            var springStiffness = reader.GetDouble();

            result = new SpringSupportCondition(springStiffness);
        }
        else
        {
            // Every non-spring type, including a number with no enum member, becomes a
            // SupportCondition whose flag is true only for Fixed.
            result = new SupportCondition(type == SupportConditionType.Fixed);
        }

        // Return the object
        if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject) { throw new JsonException(); }

        return result;
    }

    public override void Write(Utf8JsonWriter writer, SupportCondition value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        // Type goes first because Read requires it as the opening property.
        writer.WriteNumber("Type", (int)value.Type);

        if (value is SpringSupportCondition springSupport)
        {
            writer.WriteNumber("SpringStiffness", springSupport.SpringStiffness);
        }

        writer.WriteEndObject();
    }
}

/*
 * Converts the abstract column properties to and from a JSON wrapper object that holds an integer
 * Material tag followed by a Value object carrying the concrete subclass's own fields. Write picks
 * the tag from the runtime type and serializes the value with the same options. Read checks the
 * wrapper token by token, maps the tag back to a subclass and deserializes Value as that type.
 * Material must come first, Value second, and no property may follow Value.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.ColumnProperties;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

using ColumnProperties = DaldaVo.DataModels.DeprecatedDataModels.V6.Models.ColumnProperties.ColumnProperties;

internal class ColumnPropertiesConverter : JsonConverter<ColumnProperties>
{
    /// <summary>
    /// Saved as integers in this order, so reordering or inserting members changes the meaning of
    /// existing files.
    /// </summary>
    private enum MaterialOptions
    {
        /// <summary>
        /// Each member's position is its saved number: Steel is 0, Timber 1, RectangularConcrete 2,
        /// RoundConcrete 3 and ConcreteWall 4.
        /// </summary>
        Steel,
        Timber,
        RectangularConcrete,
        RoundConcrete,
        ConcreteWall
    }

    public override bool CanConvert(Type type)
    {
        // Accepts the base type and any subclass, so the switch in Write is what limits which
        // subclasses can actually be saved.
        return typeof(ColumnProperties).IsAssignableFrom(type);
    }

    public override ColumnProperties? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Check for {
        if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Check for "Material"
        if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Material") { throw new JsonException(); }

        // Check for type option
        if (!reader.Read() || reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }

        // The cast does not check range. A number outside 0 to 4, such as 7, passes here and is
        // rejected by the switch default below with NotSupportedException rather than
        // JsonException.
        var material = (MaterialOptions)reader.GetInt32();

        // Check for "Value"
        if (!reader.Read() || reader.GetString() != "Value") { throw new JsonException(); }

        // The nested deserialize call must start on the inner StartObject. It consumes that whole
        // object and leaves the reader on its closing brace, so the next Read lands on the
        // wrapper's own end.
        if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Example: a tag of 2 deserializes Value as RectangularConcreteColumnProperties, and a tag
        // of 4 as ConcreteWallProperties.
        ColumnProperties? columnProperties = material switch
        {
            MaterialOptions.Steel => JsonSerializer.Deserialize<SteelColumnProperties>(ref reader, options),
            MaterialOptions.Timber => JsonSerializer.Deserialize<TimberColumnProperties>(ref reader, options),
            MaterialOptions.RectangularConcrete => JsonSerializer.Deserialize<RectangularConcreteColumnProperties>(ref reader, options),
            MaterialOptions.RoundConcrete => JsonSerializer.Deserialize<RoundConcreteColumnProperties>(ref reader, options),
            MaterialOptions.ConcreteWall => JsonSerializer.Deserialize<ConcreteWallProperties>(ref reader, options),
            _ => throw new NotSupportedException(),
        };

        // Return the object
        if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject) { throw new JsonException(); }
        // By this point the wrapper's closing brace has been matched, so any extra property after
        // Value has already failed. A null inner result is also turned into a JsonException, so
        // callers never receive null.
        if (columnProperties == null) { throw new JsonException(); }

        return columnProperties;
    }

    public override void Write(Utf8JsonWriter writer, ColumnProperties value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        // Produces {"Material": tag, "Value": {...}}. For example, a SteelColumnProperties writes
        // Material 0 and then its own properties inside Value.
        switch (value)
        {
            case SteelColumnProperties x:
                writer.WriteNumber("Material", (int)MaterialOptions.Steel);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, x, options);
                break;
            case TimberColumnProperties x:
                writer.WriteNumber("Material", (int)MaterialOptions.Timber);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, x, options);
                break;
            case RectangularConcreteColumnProperties x:
                writer.WriteNumber("Material", (int)MaterialOptions.RectangularConcrete);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, x, options);
                break;
            case RoundConcreteColumnProperties x:
                writer.WriteNumber("Material", (int)MaterialOptions.RoundConcrete);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, x, options);
                break;
            case ConcreteWallProperties x:
                writer.WriteNumber("Material", (int)MaterialOptions.ConcreteWall);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, x, options);
                break;
            default:
                // Any subclass not listed here throws after the opening brace has already been
                // written.
                throw new NotImplementedException($"{value.GetType()} has not been implemented for serialization");
        }
        writer.WriteEndObject();
    }
}

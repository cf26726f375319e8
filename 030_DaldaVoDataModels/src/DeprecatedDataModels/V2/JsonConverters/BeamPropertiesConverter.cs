/*
 * Converts BeamProperties subclasses to and from a wrapper object of the form {"Material": n,
 * "Value": {...}}, where n is the index of a private material enum and Value holds the subclass's
 * own properties. Write picks n from the runtime type and serializes the instance as that
 * subclass. Read checks each token in that fixed order, reads n, then deserializes Value as the
 * matching subclass with the same options.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.BeamProperties;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
internal class BeamPropertiesConverter : JsonConverter<BeamProperties>
{
    /// <summary>
    /// Members take the default indices Steel = 0 and Timber = 1, and these numbers are what is
    /// stored in JSON, so reordering or inserting members changes how existing data is read.
    /// </summary>
    private enum MaterialOptions
    {
        Steel,
        Timber
    }

    public override bool CanConvert(Type type)
    {
        return typeof(BeamProperties).IsAssignableFrom(type);
    }

    public override BeamProperties? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Check for {
        if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Check for "Material"
        if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Material") { throw new JsonException(); }

        // Check for type option
        if (!reader.Read() || reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }

        // Any integer casts without error; a number with no member, such as 2, reaches the switch
        // default below and throws NotSupportedException.
        var material = (MaterialOptions)reader.GetInt32();

        // Check for "Value"
        if (!reader.Read() || reader.GetString() != "Value") { throw new JsonException(); }

        // Deserialize the Value
        if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Deserialize starts at the Value StartObject and leaves the reader on its matching
        // EndObject, so the following Read lands on the wrapper's closing brace.
        BeamProperties? beamProperties = material switch
        {
            MaterialOptions.Steel => JsonSerializer.Deserialize<SteelBeamProperties>(ref reader, options),
            MaterialOptions.Timber => JsonSerializer.Deserialize<TimberBeamProperties>(ref reader, options),
            _ => throw new NotSupportedException(),
        };

        // Return the object
        if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject) { throw new JsonException(); }
        if (beamProperties == null) { throw new JsonException(); }

        return beamProperties;
    }

    public override void Write(Utf8JsonWriter writer, BeamProperties value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        switch (value)
        {
            case SteelBeamProperties steelBeam:
                writer.WriteNumber("Material", (int)MaterialOptions.Steel);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, steelBeam, options);
                break;
            case TimberBeamProperties timberBeam:
                writer.WriteNumber("Material", (int)MaterialOptions.Timber);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, timberBeam, options);
                break;
            default:
                throw new NotImplementedException($"{value.GetType()} has not been implementet for serilization");
        }
        writer.WriteEndObject();
    }

}

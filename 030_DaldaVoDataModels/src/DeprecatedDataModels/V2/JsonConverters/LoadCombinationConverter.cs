/*
 * Converts LoadCombination to and from {"Type": n, "Value": {...}}, where n is 0 for a plain
 * LoadCombination and 1 for SLSLoadCombination. Write chooses n by runtime type, so any type other
 * than SLSLoadCombination gets 0. Read walks the tokens in that order and deserializes Value as
 * the chosen type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.LoadCombinations;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
internal class LoadCombinationConverter : JsonConverter<LoadCombination>
{
    /// <summary>
    /// Member indices are the stored numbers: Default = 0 and SLSLoadCombination = 1.
    /// </summary>
    private enum LoadCombinationTypes
    {
        Default,
        SLSLoadCombination
    }

    public override bool CanConvert(Type type)
    {
        return typeof(LoadCombination).IsAssignableFrom(type);
    }

    public override LoadCombination? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Check for {
        if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Check for "Type"
        if (!reader.Read() || reader.TokenType != JsonTokenType.PropertyName || reader.GetString() != "Type") { throw new JsonException(); }

        // Check for type option
        if (!reader.Read() || reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }

        // An unknown number such as 5 casts without error and then throws NotSupportedException in
        // the switch default.
        var loadCombinationType = (LoadCombinationTypes)reader.GetInt32();

        // Check for "Value"
        if (!reader.Read() || reader.GetString() != "Value") { throw new JsonException(); }

        // Deserialize the Value
        if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }

        // Each call consumes Value up to its closing brace, leaving the reader ready to read the
        // wrapper's EndObject.
        LoadCombination? loadCombination = loadCombinationType switch
        {
            LoadCombinationTypes.Default => JsonSerializer.Deserialize<LoadCombination>(ref reader),
            LoadCombinationTypes.SLSLoadCombination => JsonSerializer.Deserialize<SLSLoadCombination>(ref reader),
            _ => throw new NotSupportedException(),
        };

        // Return the object
        if (!reader.Read() || reader.TokenType != JsonTokenType.EndObject) { throw new JsonException(); }
        if (loadCombination == null) { throw new JsonException(); }

        return loadCombination;
    }

    public override void Write(Utf8JsonWriter writer, LoadCombination value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        switch (value)
        {
            // Serializing sls as its declared type writes the SLS fields, such as DeflectionLimit
            // and Psi2, inside Value; the default branch serializes as LoadCombination and writes
            // only the base properties.
            case SLSLoadCombination sls:
                writer.WriteNumber("Type", (int)LoadCombinationTypes.SLSLoadCombination);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, sls);
                break;
            default:
                writer.WriteNumber("Type", (int)LoadCombinationTypes.Default);
                writer.WritePropertyName("Value");
                JsonSerializer.Serialize(writer, value);
                break;
        }

        writer.WriteEndObject();
    }

}

using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Services;

/// <summary>
/// Provides support for converting objects to and from JSON.
/// </summary>
internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        // Options lock on first use, so the converter has to be added here, before any
        // serialization. Preserve writes $id and $ref metadata so shared and cyclic references
        // round-trip. Such JSON must be read with these same options.
        _jsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            ReferenceHandler = ReferenceHandler.Preserve,
        };
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    /// <summary>
    /// Converts an object to JSON.
    /// </summary>
    /// <param name="model">Object to convert.</param>
    /// <returns>JSON string.</returns>
    internal static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    /// <summary>
    /// Converts a JSON string to an object.
    /// </summary>
    /// <param name="json">JSON string.</param>
    /// <returns>Converted object.</returns>
    internal static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

        // A JSON literal null deserializes to null and is rejected here.
        return model ?? throw new Exception();
    }
}

/*
 * Serializes models to indented JSON and reads them back through one shared options instance that
 * keeps object references with $id/$ref metadata and registers BitmapConverter.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions = 
        new()
        {
            WriteIndented = true, 
            ReferenceHandler = ReferenceHandler.Preserve, 
        };
    
    static JsonService()
    {
        // Added here, before any serialize call, because the options become read-only once they
        // are first used.
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }
    
    internal static string ConvertToJson<T> (T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    internal static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

        if (model is not null)
        {
            return model;
        }

        // Reached when the JSON is the literal null; malformed JSON throws JsonException before
        // this point.
        throw new Exception();
    }
}

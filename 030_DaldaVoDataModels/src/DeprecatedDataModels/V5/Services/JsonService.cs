/*
 * Round-trips models to and from indented JSON through one options instance, which is built once
 * in the static constructor and shared by both calls. ReferenceHandler.Preserve writes $id/$ref
 * metadata so shared or cyclic references survive, and BitmapConverter is registered on those same
 * options.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        _jsonSerializerOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            ReferenceHandler = ReferenceHandler.Preserve
        };
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    internal static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    internal static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
        // Input that is the JSON literal null deserializes to null here, and is reported as a
        // plain Exception instead of being returned.
        if (model != null)
        {
            return model;
        }
        else
        {
            throw new Exception();
        }
    }
}

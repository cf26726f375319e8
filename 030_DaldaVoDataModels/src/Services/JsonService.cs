/*
 * Serializes and deserializes with one shared options object, built once in the static
 * constructor. Output is indented, and Bitmap values go through BitmapConverter.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.Services.JsonConverters;

namespace DaldaVo.DataModels.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        // Named literals let a double such as NaN or infinity be written as the string "NaN" or
        // "Infinity" and read back. With default options the serializer throws on these values.
        _jsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    internal static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    /// <summary>
    /// A JSON null literal deserializes to null, which is turned into an exception, so callers
    /// never receive null.
    /// </summary>
    internal static T ConvertToModel<T>(string json)
    {
        var x = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
        if (x is not null)
            return x;
        throw new Exception();
    }
}

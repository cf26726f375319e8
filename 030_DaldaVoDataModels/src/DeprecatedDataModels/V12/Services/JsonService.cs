/*
 * Serializes and deserializes models through one shared options instance, built once in the static
 * constructor. The options give indented output, allow named floating-point literals such as NaN,
 * and register a bitmap converter.
 */
using DaldaVo.DataModels.Services.JsonConverters;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        _jsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        // Converters must be added here, before first use, because the options become immutable
        // once a serializer call has used them.
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    internal static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    internal static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
        // A JSON literal null deserializes to null and raises this exception.
        return model ?? throw new Exception();
    }
}

/*
 * Turns models into indented JSON and back through one shared options object, which keeps object
 * references as $id/$ref metadata and gets a bitmap converter in the static constructor.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
    {
        WriteIndented = true,
        ReferenceHandler = ReferenceHandler.Preserve
    };

    static JsonService()
    {
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    internal static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    internal static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
        // A JSON null literal yields null here, and that becomes an exception instead of a null
        // result.
        if (model is not null) return model;
        throw new Exception();
    }
}

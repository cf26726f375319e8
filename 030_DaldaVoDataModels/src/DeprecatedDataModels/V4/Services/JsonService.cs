/*
 * Serializes models to indented JSON and reads them back through one options instance. The static
 * constructor builds it once, with reference preservation ($id/$ref metadata) and BitmapConverter
 * registered, and both calls share it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        _jsonSerializerOptions = new JsonSerializerOptions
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
        var deserializedModel = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

        if (deserializedModel is { }) 
            return deserializedModel;

        // Reached when Deserialize returns null, for example when the input is the JSON literal
        // null.
        throw new Exception();
    } 
}

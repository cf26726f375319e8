/*
 * Wraps System.Text.Json with one shared options instance, built once in the static constructor.
 * The options give indented output, accept NaN and Infinity as named literals, and include the
 * Bitmap converter. DataAccessService's current-version conversions go through it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyveVik.Tool.Wall.DataModels.Services;

internal static class JsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions;

    static JsonService()
    {
        _jsonSerializerOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        //Add custom Converters.
        _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    public static string ConvertToJson<T>(T model)
    {
        return JsonSerializer.Serialize(model, _jsonSerializerOptions);
    }

    public static T ConvertToModel<T>(string json)
    {
        var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
        // A null result, such as from the JSON literal null, fails this type test and leads to an
        // Exception with no message.
        if (model is T m)
            return m;

        throw new Exception();
    }
}

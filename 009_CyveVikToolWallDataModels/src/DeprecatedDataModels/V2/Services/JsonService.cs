/*
 * Serializes and deserializes models with one shared JsonSerializerOptions instance built once in
 * the static constructor. Output is indented, NaN and infinities are written as named literals,
 * and Bitmap values go through BitmapConverter.
 */
using CyveVik.Tool.Wall.DataModels.Services;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Services
{
    internal static class JsonService
    {
        static readonly JsonSerializerOptions _jsonSerializerOptions;

        static JsonService()
        {
            _jsonSerializerOptions = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
            _jsonSerializerOptions.Converters.Add(new BitmapConverter());
        }

        internal static string ConvertToJson<T>(T model)
        {
            return JsonSerializer.Serialize(model, _jsonSerializerOptions);
        }

        internal static T ConvertToModel<T>(string json)
        {
            // A JSON null literal deserializes to null, which is turned into a plain Exception
            // instead of being returned.
            return JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions) ?? throw new Exception();
        }
    }
}

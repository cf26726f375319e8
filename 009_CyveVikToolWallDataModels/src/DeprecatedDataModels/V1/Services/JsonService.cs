/*
 * Serializes and deserializes models with System.Text.Json through one shared options object. The
 * static constructor builds it once, with indented output and a BitmapConverter in its converter
 * list.
 */
using CyveVik.Tool.Wall.DataModels.Services;
using System.Text.Json;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Services
{
    internal static class JsonService
    {
        private readonly static JsonSerializerOptions _jsonSerializerOptions;
        static JsonService()
        {
            _jsonSerializerOptions = new JsonSerializerOptions
            {
                WriteIndented = true,
            };
            _jsonSerializerOptions.Converters.Add(new BitmapConverter());
        }
        internal static string ConvertToJson<T>(T model)
        {
            return JsonSerializer.Serialize(model, _jsonSerializerOptions);
        }
        internal static T ConvertToModel<T>(string json)
        {
            var result = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
            if (result is not null)
            {
                return result;
            }
            // JSON that reads back as null, such as the literal null, ends here with a plain
            // Exception. Malformed JSON already throws inside Deserialize.
            throw new Exception();
        }
    }
}

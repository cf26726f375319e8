/*
 * Turns models into indented JSON and back, using one options object that the static constructor
 * builds once and both methods share, so reading and writing agree on reference handling and
 * converters.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.Library.V5.JsonConverters;

namespace DaldaVo.Library.V5.Services
{
    internal static class JsonService
    {
        private static readonly JsonSerializerOptions _jsonSerializerOptions;

        static JsonService()
        {
            _jsonSerializerOptions = new()
            {
                WriteIndented = true,
                ReferenceHandler = ReferenceHandler.Preserve
            };

            _jsonSerializerOptions.Converters.Add(new BitmapConverter());
        }

        internal static string ConvertToJson<T>(T model)
        {
            string output = JsonSerializer.Serialize(model, _jsonSerializerOptions);
            return output;
        }

        internal static T ConvertToModel<T>(string json)
        {
            T? model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

            // A JSON document that is the literal null deserializes to null and reaches the throw
            // below.
            if (model != null)
            {
                return (T)model;
            }

            throw new Exception();
        }
    }
}

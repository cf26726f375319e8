/*
 * Reads and writes V2 result models as indented JSON through one shared options object. The static
 * constructor adds a bitmap converter to it, and no reference metadata is written.
 */
using System.Text.Json;
using DaldaVo.DataModels.Services.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataResultModels.V2.Services
{
    internal static class JsonService
    {

        private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
        {
            WriteIndented = true,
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
            T? model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
            // JSON null deserializes to null, and that case becomes a plain Exception rather than
            // a null return.
            if (model is null)
            {
                throw new Exception();
            }

            return model;
        }


    }
}

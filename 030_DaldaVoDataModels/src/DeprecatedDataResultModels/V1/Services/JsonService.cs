/*
 * Reads and writes V1 result models as indented JSON through one shared options object, which the
 * static constructor fills with a bitmap converter. No reference handling is set, so an object
 * reached twice is written out in full each time.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.Services.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataResultModels.V1.Services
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
            // A payload of JSON null comes back as null and is raised as a bare Exception, so
            // callers get either a model or an exception.
            if (model is null)
            {
                throw new Exception();
            }

            return model;
        }


    }
}

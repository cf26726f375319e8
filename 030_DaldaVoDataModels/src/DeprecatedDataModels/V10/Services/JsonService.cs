/*
 * Serializes and deserializes any model type with one shared options instance, built once in the
 * static constructor with indented output and a BitmapConverter for image properties. A null
 * deserialization result is rejected.
 */
using System;
using System.Text.Json;
using DaldaVo.DataModels.Services.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Services
{
    internal static class JsonService
    {
        private static readonly JsonSerializerOptions _jsonSerializerOptions;

        static JsonService()
        {
            _jsonSerializerOptions = new JsonSerializerOptions();
            _jsonSerializerOptions.WriteIndented = true;
            _jsonSerializerOptions.Converters.Add(new BitmapConverter());
        }

        internal static string ConvertToJson<T>(T model)
        {
            return JsonSerializer.Serialize(model, _jsonSerializerOptions);
        }
        
        internal static T ConvertToModel<T>(string json)
        {
            var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

            if (model != null)
            {
                return model;
            }
            else
            {
                // Reached when the JSON is the literal null, so callers never receive a null
                // model.
                throw new Exception();
            }
        }
    }
}

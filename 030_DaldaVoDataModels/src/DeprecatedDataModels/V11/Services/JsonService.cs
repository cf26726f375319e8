/*
 * Serializes and deserializes models with one shared options object that the static constructor
 * builds once. That object turns on indented output and registers a BitmapConverter, so every call
 * treats Bitmap properties the same way.
 */
using DaldaVo.DataModels.Internals;
using DaldaVo.DataModels.Services.JsonConverters;
using System;
using System.Text.Json;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Services
{
    internal static class JsonService
    {
        private static readonly JsonSerializerOptions _jsonSerializerOptions;
        static JsonService()
        {
            _jsonSerializerOptions = new JsonSerializerOptions { WriteIndented = true };
            _jsonSerializerOptions.Converters.Add(new BitmapConverter());
        }

        //Convert to json and vice versa
        internal static string ConvertToJson<T>(T model)
        {
            return JsonSerializer.Serialize(model, _jsonSerializerOptions);
        }

        internal static T ConvertToModel<T>(string json)
        {
            // A null result, for example from the JSON text null, becomes a plain Exception, so
            // callers never receive a null model.
            T? model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
            if (model != null) return model;
            else throw new Exception();
        }
    }
}

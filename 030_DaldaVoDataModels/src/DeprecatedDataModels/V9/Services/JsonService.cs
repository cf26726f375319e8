/*
 * Converts V9 models to indented JSON and back through one shared options object. The static
 * constructor adds a bitmap converter to that object before either method first runs.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;


namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Services;

internal static class JsonService
    {

        /// <summary>
        /// Preserve writes $id and $ref metadata, so an object referenced more than once, or in a
        /// cycle, is written once and linked again on reading.
        /// </summary>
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
            T? model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);
            // A JSON literal null deserializes to null, so it is raised as a plain Exception and
            // never returned.
            if (model is null)
            {
                throw new Exception();
            }

            return model;
        }


    }

/*
 * Serializes and deserializes models as indented JSON through one static options instance that
 * keeps object references with $id and $ref metadata and registers BitmapConverter, so an object
 * reached twice in the model round-trips as one instance.
 */
using DaldaVo.Library.V6.JsonConverters;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.Services
{
  internal static class JsonService
  {
    private static readonly JsonSerializerOptions _jsonSerializerOptions;
    static JsonService()
    {
      _jsonSerializerOptions = new JsonSerializerOptions()
      {
        WriteIndented = true,
        ReferenceHandler = ReferenceHandler.Preserve,
      };
      _jsonSerializerOptions.Converters.Add(new BitmapConverter());
    }

    internal static string ConvertToJson<T>(T model)
    {
      var json = JsonSerializer.Serialize(model, _jsonSerializerOptions);
      return json;
    }

    internal static T ConvertToModel<T>(string json)
    {
      var model = JsonSerializer.Deserialize<T>(json, _jsonSerializerOptions);

      // The JSON text null deserializes to null, which is turned into an exception.
      if (model is null) throw new Exception();
      return model;
    }
  }
}

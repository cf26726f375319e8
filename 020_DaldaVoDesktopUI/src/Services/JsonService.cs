/*
 * Turns models into JSON text and back with one shared options object, whose converter stores a
 * Bitmap as a Base64 PNG string.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DesktopUI.Services;

/// <summary>
/// Reads and writes the values kept as JSON in the user settings; a bitmap is kept as a Base64
/// PNG string.
/// </summary>
internal static class JsonService
{
    private static readonly JsonSerializerOptions _options = new() { Converters = { new BitmapConverter() } };

    internal static string ConvertToJson<T>(T model) => JsonSerializer.Serialize(model, _options);

    internal static T? ConvertToModel<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);

    private class BitmapConverter : JsonConverter<Bitmap>
    {
        public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            string? base64 = reader.GetString();
            // A null or empty string gives no bitmap, and the stream is left open because a Bitmap
            // keeps reading from the stream it was made from.
            return string.IsNullOrEmpty(base64) ? null : new Bitmap(new MemoryStream(Convert.FromBase64String(base64)));
        }

        public override void Write(Utf8JsonWriter writer, Bitmap value, JsonSerializerOptions options)
        {
            using MemoryStream stream = new();
            // PNG is lossless, so Read gets the same pixels back.
            value.Save(stream, ImageFormat.Png);
            writer.WriteStringValue(Convert.ToBase64String(stream.ToArray()));
        }
    }
}

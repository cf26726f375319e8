/*
 * Writes Bitmap values to JSON as base64 strings of their encoded image bytes and rebuilds images
 * from those strings when reading. JsonService registers this converter, so every Bitmap property
 * it serializes goes through here.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyveVik.Tool.Wall.DataModels.Services;

internal class BitmapConverter : JsonConverter<Bitmap>
{
    /// <summary>
    /// Shared by all instances, so only one Bitmap is encoded at a time across the whole process.
    /// </summary>
    private static readonly object bitmapLock = new object();
    public override bool CanConvert(Type type)
    {
        return typeof(Bitmap).IsAssignableFrom(type);
    }

    public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var base64image = JsonSerializer.Deserialize<string>(ref reader);
        // A JSON null token throws here instead of producing a null image.
        if (base64image == null)
            throw new Exception("Unable to convert image from json");

        var bitmapdata = Convert.FromBase64String(base64image);
        // An empty string, which Write emits when encoding fails, decodes to zero bytes and reads
        // back as a null image.
        if(bitmapdata is null || bitmapdata.Length == 0)
        {
            return null;
        }
        // Not disposed here: the image reads from this stream for its whole lifetime.
        MemoryStream ms = new(bitmapdata, 0, bitmapdata.Length);
        return (Bitmap)Image.FromStream(ms, true);
    }

    public override void Write(Utf8JsonWriter writer, Bitmap value, JsonSerializerOptions options)
    {
        lock (bitmapLock)
        {
            using MemoryStream ms = new();
            try
            {
                // The image is saved in its own format, or as PNG when that format has no encoder.
                value?.Save(ms, value.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : value.RawFormat);
                var imageAsBase64 = Convert.ToBase64String(ms.ToArray());
                JsonSerializer.Serialize(writer, imageAsBase64);
            }
            catch (Exception)
            {
                // Any failure during encoding writes an empty string in place of the image, so
                // serializing the rest of the model still completes.
                JsonSerializer.Serialize(writer, "");
            }
        }
    }
}

/*
 * Converts Bitmap values to and from JSON as a base64 string of the image's encoded bytes. Writing
 * saves the bitmap in its raw format, and any failure writes an empty string instead. Reading
 * decodes the string and returns null for an empty payload, so a failed write reads back as a null
 * image.
 */
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Services.JsonConverters;

internal class BitmapConverter : JsonConverter<Bitmap>
{
    private static readonly object bitmapLock = new();

    public override bool CanConvert(Type type)
    {
        // Accepts Bitmap and any type derived from it.
        return typeof(Bitmap).IsAssignableFrom(type);
    }

    public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var imageAsString = JsonSerializer.Deserialize<string>(ref reader);

        if(imageAsString == null)
            throw new Exception("Unable to convert image from json");

        var jpegBytes = Convert.FromBase64String(imageAsString);

        if (jpegBytes == null || jpegBytes.Length == 0)
            return null;

        // The stream stays open for the bitmap's lifetime, as GDI+ reads from it on save.
        var ms = new MemoryStream(jpegBytes, 0, jpegBytes.Length);

        ms.Write(jpegBytes, 0, jpegBytes.Length);

        return (Bitmap)Image.FromStream(ms, true);
    }

    public override void Write(Utf8JsonWriter writer, Bitmap? value, JsonSerializerOptions options)
    {
        // The lock is static, so saves from every converter instance run one at a time.
        lock (bitmapLock)
        {
            try
            {
                using var ms = new MemoryStream();
                // A null value skips Save, which leaves the stream empty and writes an empty
                // string.
                value?.Save(ms, value.RawFormat);
                var imageAsString = Convert.ToBase64String(ms.GetBuffer());
                JsonSerializer.Serialize(writer, imageAsString);
            }
            catch (Exception)
            {
                JsonSerializer.Serialize(writer, "");
            }
        }
    }
}

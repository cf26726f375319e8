using System.Drawing;
using System.Drawing.Imaging;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.Services.JsonConverters;

internal class BitmapConverter : JsonConverter<Bitmap>
{
    public override bool CanConvert(Type type)
        => typeof(Bitmap).IsAssignableFrom(type);

    public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // A JSON null for the image throws here and is not turned into a null Bitmap.
        var readString = JsonSerializer.Deserialize<string>(ref reader);
        if (readString is null)
            throw new Exception("Unable to convert image from json");

        // Write puts an empty string here when saving fails, and that decodes to zero bytes, so
        // the image is read back as null.
        var byteArrayForBitmap = Convert.FromBase64String(readString);
        if (byteArrayForBitmap == null || byteArrayForBitmap.Length == 0)
            return null;

        // Not disposed here: the bitmap reads from this stream for its whole lifetime.
        var ms = new MemoryStream(byteArrayForBitmap, 0, byteArrayForBitmap.Length);
        ms.Write(byteArrayForBitmap, 0, byteArrayForBitmap.Length);
        return (Bitmap)Image.FromStream(ms, true);
    }

    private static object bitmapLock = new object();

    public override void Write(Utf8JsonWriter writer, Bitmap value, JsonSerializerOptions options)
    {
        // All writes share one static lock so that only one bitmap is saved at a time.
        lock (bitmapLock)
        {
            try
            {
                using var ms = new MemoryStream();
                // The image is saved in its own raw format so the bytes match what was loaded, or as
                // PNG when that format has no encoder (an image built in memory).
                value?.Save(ms, value.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : value.RawFormat);
                var asString = Convert.ToBase64String(ms.ToArray());
                JsonSerializer.Serialize(writer, asString);
            }
            catch (Exception)
            {
                // A failed save is written as an empty string so the rest of the file can still be
                // written.
                JsonSerializer.Serialize(writer, "");
            }
        }

    }
}

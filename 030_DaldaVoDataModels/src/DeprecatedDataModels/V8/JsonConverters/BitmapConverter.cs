/*
 * Stores a Bitmap as a JSON string holding the Base64 of its bytes, encoded in the image's
 * RawFormat. On reading, it decodes that string and rebuilds the image with Image.FromStream, with
 * validation of the image data turned on.
 */
using System.Drawing;
using System.IO;
using System.Text.Json.Serialization;
using System.Text.Json;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
internal class BitmapConverter : JsonConverter<Bitmap>
{
    public override bool CanConvert(Type type)
    {
        return typeof(Bitmap).IsAssignableFrom(type);
    }

    public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var Base64String = JsonSerializer.Deserialize<string>(ref reader);
        if (Base64String == null) throw new Exception("Unable to convert image from json");

        byte[] bytes = Convert.FromBase64String(Base64String);
        var ms = new MemoryStream(bytes, 0, bytes.Length);
        ms.Write(bytes, 0, bytes.Length);
        // The stream is not disposed here; GDI+ needs the source stream to stay open for as long
        // as an image loaded from it is alive.
        return (Bitmap)Image.FromStream(ms, true);
    }

    public override void Write(Utf8JsonWriter writer, Bitmap value, JsonSerializerOptions options)
    {
        using var ms = new MemoryStream();
        value.Save(ms, value.RawFormat);
        var Base64String = Convert.ToBase64String(ms.GetBuffer());
        JsonSerializer.Serialize(writer, Base64String);
    }
}

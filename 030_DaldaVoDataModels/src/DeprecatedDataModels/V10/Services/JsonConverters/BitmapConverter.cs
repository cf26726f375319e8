/*
 * Stores a Bitmap in JSON as one base64 string. Write saves the image in its own RawFormat to a
 * memory buffer under a static lock and emits the encoded bytes, or an empty string if anything
 * throws. Read decodes the string and builds a Bitmap from a stream over the bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Services.JsonConverters
{
    internal class BitmapConverter : JsonConverter<Bitmap?>
    {
        private static object bitmapLock = new object();

        public override bool CanConvert(Type type)
        {
            return typeof(Bitmap).IsAssignableFrom(type);
        }

        public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var imageString = JsonSerializer.Deserialize<string>(ref reader);

            // A null string from the reader ends in an exception rather than a null Bitmap.
            if (imageString == null)
                throw new Exception("Unable to convert image from json");

            var data = Convert.FromBase64String(imageString);

            // Zero bytes come from the empty string that Write emits for a null value or a failed
            // save, so that case reads back as null.
            if (data is null || data.Length == 0)
                return null;

            // Not disposed here: the bitmap keeps reading from this stream for its whole lifetime.
            var ms = new MemoryStream(data, 0, data.Length);

            ms.Write(data, 0, data.Length);

            return (Bitmap)Image.FromStream(ms, true);
        }

        public override void Write(Utf8JsonWriter writer, Bitmap? value, JsonSerializerOptions options)
        {
            lock (bitmapLock)
            {
                try
                {
                    using MemoryStream ms = new MemoryStream();
                    value?.Save(ms, value.RawFormat);
                    var base64String = Convert.ToBase64String(ms.ToArray());
                    JsonSerializer.Serialize(writer, base64String);
                }
                catch (Exception)
                {
                    JsonSerializer.Serialize(writer, "");
                }
            }
        }
    }
}

/*
 * Converts Bitmap values to and from JSON strings of base64 image bytes. Read decodes the string
 * and builds the image from a memory stream over those bytes. Write saves the bitmap in its own
 * raw format, base64-encodes the stream buffer and writes it as a string, and it writes an empty
 * string if any step throws. Read turns that empty string back into a null image.
 */
using DaldaVo.DataModels.Services.JsonConverters;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Services.JsonConverters
{
    internal class BitmapConverter : JsonConverter<Bitmap>
    {
        public override bool CanConvert(Type type)
        {
            return typeof(Bitmap).IsAssignableFrom(type);
        }

        public override Bitmap? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            string? value = JsonSerializer.Deserialize<string?>(ref reader);
            // A null string is rejected with an exception. A string that is not valid base64 makes
            // FromBase64String throw a FormatException.
            if (value == null) throw new Exception("Unable to convert image from json");

            byte[]? imageBytes = Convert.FromBase64String(value);

            // An empty string decodes to zero bytes, so the empty value from Write's fallback
            // reads back as null.
            if (imageBytes == null || imageBytes.Length == 0) return null;

            // The stream stays open for the lifetime of the returned image, which reads from it.
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
            ms.Write(imageBytes, 0, imageBytes.Length);
            return (Bitmap)Image.FromStream(ms, true);
        }

        /// <summary>
        /// The field is static, so every Write on every converter instance takes the same lock and
        /// only one bitmap is saved at a time.
        /// </summary>
        private static object bitmapLock = new object();

        public override void Write(Utf8JsonWriter writer, Bitmap value, JsonSerializerOptions options)
        {
            lock (bitmapLock)
            {
                try
                {
                    using MemoryStream ms = new MemoryStream();
                    value?.Save(ms, value.RawFormat);
                    string str = Convert.ToBase64String(ms.GetBuffer());
                    JsonSerializer.Serialize(writer, str);
                }
                catch (Exception)
                {
                    JsonSerializer.Serialize(writer, "");
                }
            }
        }
    }
}

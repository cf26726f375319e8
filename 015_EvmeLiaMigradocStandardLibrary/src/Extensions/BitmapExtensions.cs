/*
 * Turns a System.Drawing bitmap into a MigraDocCore image. The bitmap is first encoded as PNG and
 * then as a "base64:"-prefixed string, and that payload is decoded back to bytes when the image
 * source is read. ConvertToMigraDoc relies on ConvertToBase64 for that prefixed string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;

namespace EvmeLia.Migradoc.Standard.Library.Extensions;

public static class BitmapExtensions
{
    public static Image ConvertToMigraDoc(this Bitmap bitmap)
    {
        // MigraDocCore reads image data through an ImageSource, not a "base64:" image name.
        ImageSource.ImageSourceImpl ??= new ImageSharpImageSource<Rgba32>();
        string base64 = ConvertToBase64(bitmap);
        // The lambda cuts off the "base64:" prefix that ConvertToBase64 adds before decoding, so
        // both methods must agree on that prefix.
        return new Image { Source = ImageSource.FromBinary(base64, () => Convert.FromBase64String(base64.Substring("base64:".Length))) };
    }

    public static string ConvertToBase64(this Bitmap bitmap)
    {
        byte[] inputBuffer;
        using (MemoryStream ms1 = new MemoryStream())
        {
            bitmap.Save(ms1, ImageFormat.Png);
            inputBuffer = ms1.ToArray();
        }

        string imageBase64String = Convert.ToBase64String(inputBuffer);
        return "base64:" + imageBase64String;
    }
}

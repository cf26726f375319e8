using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MigraDoc.DocumentObjectModel.Shapes;

namespace EvmeLia.Migradoc.Standard.Library.Extensions;

/// <summary>
/// Hands bitmaps to MigraDoc as inline images, so no temporary files are needed.
/// </summary>
public static class BitmapExtensions
{
    public static Image ConvertToMigraDoc(this Bitmap bitmap)
    {
        return new Image(ConvertToBase64(bitmap));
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
        // The "base64:" prefix tells MigraDoc the image name holds PNG data, not a file path.
        return "base64:" + imageBase64String;
    }
}

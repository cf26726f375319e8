using System.Drawing.Imaging;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace EvmeLia.Migradoc.Library.Extensions
{
    public static class BitmapExtensions
    {
        public static Image ConvertToMigraDoc(this System.Drawing.Bitmap bitmap)
        {
            // Each call encodes the bitmap again; the image holds its data as text, not a
            // reference to the bitmap.
            // MigraDocCore reads image data through an ImageSource, not a "base64:" image name.
            ImageSource.ImageSourceImpl ??= new ImageSharpImageSource<Rgba32>();
            var base64 = bitmap.ConvertToBase64();
            return new Image { Source = ImageSource.FromBinary(base64, () => Convert.FromBase64String(base64.Substring("base64:".Length))) };
        }

        /// <summary>
        /// Serialises as PNG into MigraDoc's "base64:" image name form, so no temporary image file
        /// is needed.
        /// </summary>
        public static string ConvertToBase64(this System.Drawing.Bitmap bitmap)
        {
            byte[] imageBytes;
            using (MemoryStream ms = new())
            {
                bitmap.Save(ms, ImageFormat.Png);
                imageBytes = ms.ToArray();
            }

            return "base64:" + Convert.ToBase64String(imageBytes);
        }
    }
}

using System.Drawing.Imaging;
using MigraDoc.DocumentObjectModel.Shapes;

namespace EvmeLia.Migradoc.Library.Extensions
{
    public static class BitmapExtensions
    {
        public static Image ConvertToMigraDoc(this System.Drawing.Bitmap bitmap)
        {
            // Each call encodes the bitmap again; the image holds its data as text, not a
            // reference to the bitmap.
            return new Image(bitmap.ConvertToBase64());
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

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DaldaVo.DesktopUI.Extensions;

internal static class BitmapExtensions
{
    /// <summary>
    /// The bitmap as a WPF image, through a PNG copy in memory.
    /// </summary>
    internal static ImageSource ConvertToImageSource(this Bitmap bitmap)
    {
        using MemoryStream stream = new();
        bitmap.Save(stream, ImageFormat.Png);
        stream.Position = 0;
        BitmapImage image = new();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = stream;
        image.EndInit();
        image.Freeze();
        return image;
    }
}

using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MigraDocCore.DocumentObjectModel;
using ImageSource = MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;

namespace EvmeLia.Migradoc.Library.Models
{
    /// <summary>
    /// A WPF drawing (a canvas or panel) taken as a PNG when it is created, placed in MigraDoc at the given width with
    /// its aspect ratio kept.
    /// </summary>
    public class ImageData
    {
        // The drawing is rendered at three times 96 DPI so that lines stay sharp in print.
        private const double RenderScale = 3;

        private readonly byte[] _png;
        private readonly int _pixelWidth;
        private readonly int _pixelHeight;

        public ImageData(FrameworkElement visual, Unit width) : this("", visual, width)
        {
        }

        public ImageData(string name, FrameworkElement visual, Unit width)
        {
            Name = name;
            Width = width;

            // A visual that was never shown has no actual size until it is measured and arranged.
            if (visual.ActualWidth <= 0 || visual.ActualHeight <= 0)
            {
                visual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                visual.Arrange(new Rect(visual.DesiredSize));
            }
            visual.UpdateLayout();

            _pixelWidth = Math.Max(1, (int)Math.Ceiling(visual.ActualWidth * RenderScale));
            _pixelHeight = Math.Max(1, (int)Math.Ceiling(visual.ActualHeight * RenderScale));
            var bitmap = new RenderTargetBitmap(_pixelWidth, _pixelHeight, 96 * RenderScale, 96 * RenderScale, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            _png = ToPng(bitmap);
        }

        public string Name { get; }

        public Unit Width { get; }

        /// <summary>
        /// Height in points that the image takes at <see cref="Width"/>.
        /// </summary>
        public double GetHeight() => Width.Point * _pixelHeight / _pixelWidth;

        public Image GetMigradocImage()
        {
            var image = FromPng(_png);
            image.Width = Width;
            image.LockAspectRatio = true;
            return image;
        }

        internal static byte[] ToPng(BitmapSource bitmap)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using var stream = new MemoryStream();
            encoder.Save(stream);
            return stream.ToArray();
        }

        /// <summary>
        /// MigraDocCore reads image data through an ImageSource; the name is the PNG in MigraDoc's "base64:" form.
        /// </summary>
        internal static Image FromPng(byte[] png)
        {
            ImageSource.ImageSourceImpl ??= new ImageSharpImageSource<Rgba32>();
            var name = "base64:" + Convert.ToBase64String(png);
            return new Image { Source = ImageSource.FromBinary(name, () => png) };
        }
    }
}

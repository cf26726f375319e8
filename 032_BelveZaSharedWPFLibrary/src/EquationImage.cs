using BelveZa.Shared.WPF.Library;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;

namespace EvmeLia.Migradoc.Library.Models
{
    /// <summary>
    /// A LaTeX equation drawn by <see cref="EquationGenerator"/> and held as a MigraDoc image. An empty equation gives
    /// no image: <see cref="MigraDocImage"/> is then null.
    /// </summary>
    public class EquationImage
    {
        public EquationImage(string equation, double quality = 15, string fontName = "Segoe UI")
        {
            var png = new EquationGenerator().GetEquations(equation, quality, fontName);
            if (png != null)
            {
                MigraDocImage = ImageData.FromPng(png);
            }
        }

        public Image? MigraDocImage { get; }
    }
}

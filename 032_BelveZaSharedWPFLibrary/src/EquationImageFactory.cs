using System.Windows.Media.Imaging;
using BelveZa.Shared.WPF.Library;

namespace EvmeLia.Migradoc.Library.Factories
{
    /// <summary>
    /// Static entry point the equation views call; the LaTeX is rendered by <see cref="EquationGenerator"/>.
    /// </summary>
    public static class EquationImageFactory
    {
        public static BitmapImage GetEquationsAsImage(string equation, double Quality = 15, string fontName = "Segoe UI")
        {
            return new EquationGenerator().GetEquationsAsImage(equation, Quality, fontName);
        }
    }
}

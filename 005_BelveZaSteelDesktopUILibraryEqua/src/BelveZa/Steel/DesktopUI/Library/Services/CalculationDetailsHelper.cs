/*
 * Turns an equation string into a picture in one of two forms: a WPF BitmapImage that the library
 * factory renders in Segoe UI at the given quality, or an EquationImage model built directly from
 * the string.
 */
using System.Windows.Media.Imaging;

using BelveZa.Steel.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using EvmeLia.Migradoc.Library.Models;

namespace BelveZa.Steel.DesktopUI.Library.Services;

public static class CalculationDetailsHelper
{
    /// <summary>
    /// Quality defaults to 15 and goes to the factory unchanged.
    /// </summary>
    public static BitmapImage GetEquationAsImage(string equation, double Quality = 15)
    {
        BitmapImage equationImage = EquationImageFactory.GetEquationsAsImage(equation, Quality, "Segoe UI");
        return equationImage;
    }
    public static EquationImage GetEquationImage(string equation)
    {
        EquationImage equationImage = new(equation);
        return equationImage;
    }
}

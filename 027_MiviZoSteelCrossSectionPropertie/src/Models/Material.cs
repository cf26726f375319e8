/*
 * Pairs a Young's modulus with a shear modulus; the constructor stores both without checking their
 * values.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

internal class Material
{
    internal Material(double youngsModulus, double shearModulus)
    {
        YoungsModulus = youngsModulus;
        ShearModulus = shearModulus;
    }

    internal double YoungsModulus { get; }
    internal double ShearModulus { get; }
}

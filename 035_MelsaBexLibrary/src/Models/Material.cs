/*
 * Holds a material's Young's modulus and shear modulus. Each must be a finite positive number:
 * NaN, zero, negative values, double.MaxValue and positive infinity are rejected with an
 * ArgumentException naming the parameter.
 */
namespace MelsaBex.Library.Models
{
    public class Material
    {
        public Material(double youngsModulus, double shearModulus)
        {
            if (double.IsNaN(youngsModulus) || youngsModulus <= 0.0 || youngsModulus >= double.MaxValue)
            {
                throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}", nameof(youngsModulus));
            }
            YoungsModulus = youngsModulus;
            if (double.IsNaN(shearModulus) || shearModulus <= 0.0 || shearModulus >= double.MaxValue)
            {
                throw new ArgumentException($"'{shearModulus}' is not a valid input for {nameof(shearModulus)}", nameof(shearModulus));
            }
            ShearModulus = shearModulus;
        }

        public double YoungsModulus { get; }
        public double ShearModulus { get; }
    }
}

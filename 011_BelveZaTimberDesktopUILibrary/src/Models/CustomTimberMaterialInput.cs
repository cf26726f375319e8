using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    /// <summary>
    /// Áll össze a <see cref="TimberMaterialStrengthClassUC"/> egyedi anyag bemenetei.
    /// </summary>
    public class CustomTimberMaterialInput
    {
        /// <summary>Returns the default characteristic shear modulus for glulam/LVL.</summary>
        public static double GetDefaultG0k(MaterialType type) => type switch
        {
            MaterialType.GluedLaminatedTimber => 540e6,
            MaterialType.LVL => 400e6,
            _ => double.NaN,
        };

        /// <summary>Creates an 'immutable' instance of <see cref="TimberMaterial"/> using the current input values.</summary>
        public TimberMaterial ToTimberMaterial(bool includeAxialStrengths = true)
        {
            // G0k is passed only for types that use a declared G0k; other types get NaN so the
            // stored G0k value is ignored even when it differs from G0.
            bool declaredG0k = TimberMaterial.UsesDeclaredG0k(Type);
            double g0k = declaredG0k ? G0k : double.NaN;
            // With axial strengths hidden in the control, ft0k and fc0k become NaN instead of the
            // stored defaults, so hidden values never reach the calculations.
            double tensile = includeAxialStrengths ? ft0k : double.NaN;
            double compression = includeAxialStrengths ? fc0k : double.NaN;

            // LVL takes separate edge and flat bending and shear strengths; every other type uses
            // the single fmk and fvk values.
            if (Type != MaterialType.LVL)
            {
                return new TimberMaterial(
                    "Custom", Type, fmk, tensile, compression, fvk, E0, E0k, G0, rho_Mean, rho_k, g0k);
            }

            return new TimberMaterial(
                "Custom",
                Type,
                fmkEdge,
                fmkFlat,
                tensile,
                compression,
                fvkEdge,
                fvkFlat,
                E0,
                E0k,
                G0,
                rho_Mean,
                rho_k,
                g0k);
        }

        /// <summary> Checks that every value is a finite positive number and the type is defined </summary>
        public bool IsValid()
        {
            // All fourteen values are checked whatever the type, so a hidden field (for example
            // fmkEdge on sawn timber) with a bad value still fails validation.
            double[] values = [fmk, fmkEdge, fmkFlat, ft0k, fc0k, fvk, fvkEdge, fvkFlat, E0, E0k, G0, G0k, rho_Mean, rho_k];

            foreach (double value in values)
            {
                // The NaN check comes first because NaN <= 0 is false and would otherwise pass;
                // the MaxValue bound rejects a value that reached the top of the double range.
                if (double.IsNaN(value) || double.IsInfinity(value) || value <= 0 || value >= double.MaxValue)
                    return false;
            }

            // A cast integer outside the enum also fails here, even when every number is valid.
            return Enum.IsDefined(typeof(MaterialType), Type);
        }

        /// <summary>
        /// A shallow copy is enough because every field is a double or an enum, so the clone shares
        /// no mutable state.
        /// </summary>
        public CustomTimberMaterialInput Clone() => (CustomTimberMaterialInput)MemberwiseClone();

        /// <summary>Material type.</summary>
        public MaterialType Type { get; set; } = MaterialType.SolidTimber;

        // Strength/Szilárdság
        public double fmk { get; set; } = 14e6;
        public double fmkEdge { get; set; } = 27e6;
        public double fmkFlat { get; set; } = 32e6;
        public double ft0k { get; set; } = 7.2e6;
        public double fc0k { get; set; } = 16e6;
        public double fvk { get; set; } = 3e6;
        public double fvkEdge { get; set; } = 3.2e6;
        public double fvkFlat { get; set; } = 2.2e6;

        // Modulus/Rugalmassági modulus
        public double E0 { get; set; } = 7e9;
        public double E0k { get; set; } = 4.7e9;

        // Shear modulus/Nyírómodulus
        public double G0 { get; set; } = 440e6;
        /// <summary> G0k override for <see cref="MaterialType.GluedLaminatedTimber"/> and <see cref="MaterialType.LVL"/>. </summary>
        public double G0k { get; set; } = 440e6;

        // Density/Sűrűség
        public double rho_Mean { get; set; } = 350;
        public double rho_k { get; set; } = 290;
    }
}

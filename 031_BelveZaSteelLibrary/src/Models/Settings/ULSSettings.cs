/*
 * Holds the partial safety factors γM0, γM1 and γM2 for ultimate-limit-state checks. They come
 * either from a DesignCode or from explicit values. The DesignCode constructor forwards to the
 * explicit one, so both share the same validation. Each factor must be positive and not NaN,
 * otherwise an ArgumentException is thrown.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Settings
{
    public class ULSSettings
    {
        public ULSSettings(DesignCode designCode) : this(designCode.GammaM0, designCode.GammaM1, designCode.GammaM2)
        {

        }

        public ULSSettings(double gammaM0, double gammaM1, double gammaM2)
        {
            GammaM0 = gammaM0;
            GammaM1 = gammaM1;
            GammaM2 = gammaM2;

            if (double.IsNaN(GammaM0) || GammaM0 <= 0)
            {
                throw new ArgumentException($"GammaM0 is out of range - {GammaM0}");
            }
            if (double.IsNaN(GammaM1) || GammaM1 <= 0)
            {
                throw new ArgumentException($"GammaM1 is out of range - {GammaM1}");
            }
            if (double.IsNaN(GammaM2) || GammaM2 <= 0)
            {
                throw new ArgumentException($"GammaM2 is out of range - {GammaM2}");
            }
        }

        public double GammaM0 { get; }
        public double GammaM1 { get; }
        public double GammaM2 { get; }
    }
}

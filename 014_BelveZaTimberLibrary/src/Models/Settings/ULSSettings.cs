/*
 * Holds the material partial factors gammaM for solid timber, glued laminated timber and LVL. The
 * DesignCode constructor asks the design code for each type's factor and passes them to the other
 * constructor.
 */
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models.Settings
{
    public class ULSSettings
    {
        public ULSSettings(DesignCode designCode)
            : this(designCode.GetGammaM(MaterialType.SolidTimber), designCode.GetGammaM(MaterialType.GluedLaminatedTimber), designCode.GetGammaM(MaterialType.LVL))
        {
        }

        public ULSSettings(double gammaMSolid, double gammaMGlued, double gammaMLVL)
        {
            GammaMSolid = gammaMSolid;
            GammaMGlued = gammaMGlued;
            GammaMLVL = gammaMLVL;

            // Each factor must be a positive number. The checks run in the order solid, glued,
            // LVL, so the first factor out of range is the one named in the ArgumentException.
            if (double.IsNaN(GammaMSolid) || GammaMSolid <= 0)
            {
                throw new ArgumentException($"GammaMSolid is out of range - {GammaMSolid}");
            }

            if (double.IsNaN(GammaMGlued) || GammaMGlued <= 0)
            {
                throw new ArgumentException($"GammaMGlued is out of range - {GammaMGlued}");
            }

            if (double.IsNaN(GammaMLVL) || GammaMLVL <= 0)
            {
                throw new ArgumentException($"GammaMLVL is out of range - {GammaMLVL}");
            }
        }

        public double GammaMSolid { get; }
        public double GammaMGlued { get; }
        public double GammaMLVL { get; }
    }
}

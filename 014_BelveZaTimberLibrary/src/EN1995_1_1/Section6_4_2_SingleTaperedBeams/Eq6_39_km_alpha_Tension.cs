/*
 * Computes km_alpha for the tension side of a tapered edge. It uses design bending, shear and
 * tension-perpendicular strengths, each kmod times the characteristic value over gammaM. Calculate
 * is invoked by the base constructor, so the value is set once the object is built.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;


public class Eq6_39_km_alpha_Tension : Eq_km_alpha
{
    public Eq6_39_km_alpha_Tension(Models.TaperingProperties taperingProperties, Models.Material.TimberMaterial timberMaterial, Models.SectionalForce sectionalForce, double gammaM, Section3_1_MaterialProperties.Eq_Kmod eq_Kmod) : base(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod)
    {
    }

    public override void Calculate()
    {
        //6.39
        double f_md = Eq_Kmod.kMod * TimberMaterial.GetBendingStrength().Item1 / GammaM; //bending
        double f_vd = Eq_Kmod.kMod * TimberMaterial.GetShearStrength().Item1 / GammaM; // shear
        double f_t90d = Eq_Kmod.kMod * TimberMaterial.ft90k / GammaM; //tension

        double taperingAngle = TaperingProperties.TaperingAngle;

        // Math.Tan works in radians, so TaperingAngle is taken as radians; an angle of zero gives
        // 1, and any other angle makes both squared terms positive and the result below 1.
        km_alpha = 1 / Math.Sqrt(1 + Math.Pow((f_md / (0.75 * f_vd)) * Math.Tan(taperingAngle), 2) + Math.Pow((f_md / f_t90d) * Math.Tan(taperingAngle) * Math.Tan(taperingAngle), 2));
    }
}

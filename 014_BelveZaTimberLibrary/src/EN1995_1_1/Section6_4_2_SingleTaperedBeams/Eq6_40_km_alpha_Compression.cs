namespace BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;

/// <summary>
/// km_alpha for the edge where bending causes compression perpendicular to grain, using fc90k.
/// </summary>
public class Eq6_40_km_alpha_Compression : Eq_km_alpha
{
    public Eq6_40_km_alpha_Compression(Models.TaperingProperties taperingProperties, Models.Material.TimberMaterial timberMaterial, Models.SectionalForce sectionalForce, double gammaM, Section3_1_MaterialProperties.Eq_Kmod eq_Kmod) : base(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod)
    {
    }

    public override void Calculate()
    {
        //6.40
        double f_md = Eq_Kmod.kMod * TimberMaterial.GetBendingStrength().Item1 / GammaM; //bending
        double f_vd = Eq_Kmod.kMod * TimberMaterial.GetShearStrength().Item1 / GammaM; // shear
        double f_c90d = Eq_Kmod.kMod * TimberMaterial.fc90k / GammaM; //compression

        double taperingAngle = TaperingProperties.TaperingAngle;

        // This is the same form as Eq. 6.39 with fc90d in place of ft90d and 1.5 fvd in place of
        // 0.75 fvd. An angle of zero gives 1.
        km_alpha = 1 / Math.Sqrt(1 + Math.Pow((f_md / (1.5 * f_vd)) * Math.Tan(taperingAngle), 2) + Math.Pow((f_md / f_c90d) * Math.Tan(taperingAngle) * Math.Tan(taperingAngle), 2));
    }
}

/*
 * Base for the km_alpha calculations: it stores the inputs, rejects a missing material and then
 * calls the abstract Calculate, which each subclass uses to set km_alpha. GetEq_km_alpha chooses
 * the variant from the tapering reference and the sign of MyEd.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;

public abstract class Eq_km_alpha
{
    public TaperingProperties TaperingProperties { get; }
    public TimberMaterial TimberMaterial { get; }
    public SectionalForce SectionalForce { get; }
    public double GammaM { get; }
    public Eq_Kmod Eq_Kmod { get; }
    public double alpha { get; private protected set; }
    public virtual double km_alpha { get; private protected set; }

    /// <summary>
    /// Center builds both variants and returns the one with the lower km_alpha, ties going to
    /// tension. For Top a negative MyEd gives compression and a positive one tension; Bottom is the
    /// reverse. A zero MyEd with Top or Bottom, or any other reference value, returns null.
    /// </summary>
    public static Eq_km_alpha GetEq_km_alpha(TaperingProperties taperingProperties, TimberMaterial timberMaterial, SectionalForce sectionalForce, double gammaM, Eq_Kmod eq_Kmod)
    {
        switch (taperingProperties.TaperingReference)
        {
            case TaperingReference.Center:
                Eq6_40_km_alpha_Compression compression = new(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);
                Eq6_39_km_alpha_Tension tension = new(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);

                if (compression.km_alpha < tension.km_alpha)
                    return compression;
                else
                    return tension;
            case TaperingReference.Top:
                if (sectionalForce.MyEd < 0)
                    return new Eq6_40_km_alpha_Compression(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);
                else if (sectionalForce.MyEd > 0)
                    return new Eq6_39_km_alpha_Tension(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);
                break;
            case TaperingReference.Bottom:
                if (sectionalForce.MyEd < 0)
                    return new Eq6_39_km_alpha_Tension(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);
                else if (sectionalForce.MyEd > 0)
                    return new Eq6_40_km_alpha_Compression(taperingProperties, timberMaterial, sectionalForce, gammaM, eq_Kmod);
                break;
        }

        return null;
    }

    protected Eq_km_alpha(TaperingProperties taperingProperties, TimberMaterial timberMaterial, SectionalForce sectionalForce, double gammaM, Eq_Kmod eq_Kmod)
    {
        TaperingProperties = taperingProperties;
        TimberMaterial = timberMaterial;
        SectionalForce = sectionalForce;
        GammaM = gammaM;
        Eq_Kmod = eq_Kmod;

        // Checked before Calculate runs, because every override reads strengths from the material.
        if (TimberMaterial == null)
            throw new Exception("TimberMaterial is not set");

        // A virtual call from the constructor: overrides run before any subclass constructor body,
        // so they may rely only on properties set here.
        Calculate();
    }

    public abstract void Calculate();
}

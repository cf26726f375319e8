/*
 * Base for the fire km,alpha factor of single tapered beams, with a factory that picks the tension
 * or compression variant. For a centre reference, both variants are built and the one with the
 * smaller km_alpha is returned. For a top or bottom reference, the sign of MyEd decides. A zero or
 * NaN MyEd, or any other reference value, returns null. The protected constructor stores the
 * inputs, rejects a null material and then calls the abstract Calculate, so subclasses compute
 * alpha and km_alpha during base construction.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;

namespace BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;

public abstract class Eq_km_alpha_Fire
{
    public abstract void Calculate();

    public static Eq_km_alpha_Fire GetEq_km_alpha(
        TaperingProperties taperingProperties,
        TimberMaterial timberMaterial,
        SectionalForce sectionalForce,
        double gammaMFi)
    {
        switch (taperingProperties.TaperingReference)
        {
            case TaperingReference.Center:
                Eq6_40_km_alpha_Compression_Fire eqCompression = new(
                    taperingProperties,
                    timberMaterial,
                    sectionalForce,
                    gammaMFi);
                Eq6_39_km_alpha_Tension_Fire eqTension = new(
                    taperingProperties,
                    timberMaterial, 
                    sectionalForce,
                    gammaMFi);
                // Compression at 0.8 and tension at 0.9 return the compression equation. A tie
                // returns the tension one, since the comparison is strict.
                return eqCompression.km_alpha < eqTension.km_alpha ? eqCompression : eqTension;

            case TaperingReference.Top:
                // At a top reference, a negative MyEd takes the compression equation and a
                // positive one the tension equation.
                if (sectionalForce.MyEd < 0)
                    return new Eq6_40_km_alpha_Compression_Fire(
                        taperingProperties,
                        timberMaterial,
                        sectionalForce,
                        gammaMFi);
                if (sectionalForce.MyEd > 0)
                    return new Eq6_39_km_alpha_Tension_Fire(
                        taperingProperties,
                        timberMaterial,
                        sectionalForce,
                        gammaMFi);
                // A zero or NaN MyEd matches neither test and falls through to the null return, so
                // callers must handle null.
                break;

            case TaperingReference.Bottom:
                // The bottom reference reverses the top pairing: negative MyEd gives tension and
                // positive gives compression.
                if (sectionalForce.MyEd < 0)
                    return new Eq6_39_km_alpha_Tension_Fire(
                        taperingProperties,
                        timberMaterial, sectionalForce,
                        gammaMFi);
                if (sectionalForce.MyEd > 0)
                    return new Eq6_40_km_alpha_Compression_Fire(
                        taperingProperties,
                        timberMaterial,
                        sectionalForce,
                        gammaMFi);
                break;
        }
        // If MyEd == 0, return null
        return null;
    }

    #region Properties

    public TaperingProperties TaperingProperties { get; }
    public TimberMaterial TimberMaterial { get; }
    public SectionalForce SectionalForce { get; }
    public double GammaMFi { get; }
    public double alpha { get; private protected set; }
    public virtual double km_alpha { get; private protected set; }
    #endregion

    #region Constructors

    protected Eq_km_alpha_Fire(
        TaperingProperties taperingProperties,
        TimberMaterial timberMaterial,
        SectionalForce sectionalForce,
        double gammaMFi)
    {
        TaperingProperties = taperingProperties;
        TimberMaterial = timberMaterial;
        SectionalForce = sectionalForce;
        GammaMFi = gammaMFi;

        if (TimberMaterial == null)
            throw new Exception("TimberMaterial is not set");

        // Calculate runs inside the base constructor, before any subclass constructor body, so it
        // must rely only on the properties set above.
        Calculate();
    }

    #endregion
}

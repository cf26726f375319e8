namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
/// <summary>
/// Calculates the distance 'al'
/// </summary>
public class Eq9_2_al
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="z">The inner moment arm, corresponds to the internal lever arm.</param>
    /// <param name="cotTheta">The angle of axis of the compressive concrete struts.</param>
    internal Eq9_2_al(double z, double cotTheta)
    {
        Z = z;
        CotTheta = cotTheta;

        Calculateal();
    }
    public double Z { get; }
    public double CotTheta { get; }

    /// <summary>
    /// Eq 9.2
    /// </summary>
    public double al { get; private set; }

    /// <summary>
    /// Shift of the moment curve, al = z·cotθ/2. With z = 0.45 and cotθ = 2.5 this gives al =
    /// 0.5625, in the units of z.
    /// </summary>
    private void Calculateal() => al = Z * CotTheta / 2;
}

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
/// <summary>
/// Calculates the longitudinal force in the reinforcement due to shear
/// </summary>
public class Eq9_3_FE
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="vEd">The design value of the shear force in the beam.</param>
    /// <param name="a_l">Shift of the moment curve. <see cref="Eq9_2_al"/></param>
    /// <param name="z">The inner moment arm, corresponds to the internal lever arm.</param>
    internal Eq9_3_FE(double vEd, double a_l, double z)
    {
        VEd = vEd;
        Al = a_l;
        Z = z;

        CalculateFE();
    }
    public double VEd { get; }
    public double Al { get; }
    public double Z { get; }

    /// <summary>
    /// Eq 9.3
    /// </summary>
    public double F_E { get; private set; }

    /// <summary>
    /// Force from shifting the moment curve by al, F_E = VEd·al/z. A zero z gives infinity or NaN.
    /// With VEd = 100, al = 0.5625 and z = 0.45 this gives F_E = 125.
    /// </summary>
    private void CalculateFE() => F_E =  VEd * Al / Z;
}

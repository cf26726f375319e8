/*
 * Computes the linear interaction ratio of axial force and bending about both axes by summing each
 * action's magnitude over its resistance, then formats the result for display. The constructor
 * stores the six values and fills Utilization and then UtilizationString once.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;


// =============================================================================
// INTERACTION (Eq. 6.2)
// =============================================================================

/// <summary>
/// Eq. 6.2: Axial Force and Bending Moment Interaction
/// NEd/NRd + MyEd/MyRd + MzEd/MzRd &lt;= 1.0
/// </summary>
public class Eq6_2AxialAndBendingUtilization
{
    public string EquationLatexString { get; } = @"\frac{N_{Ed}}{N_{Rd}} + \frac{M_{y,Ed}}{M_{y,Rd}} + \frac{M_{z,Ed}}{M_{z,Rd}}";
    public string EquationNo { get; } = "Eq. 6.2";

    internal Eq6_2AxialAndBendingUtilization(double NEd, double NRd, double MyEd, double MyRd, double MzEd, double MzRd)
    {
        this.NEd = NEd;
        this.NRd = NRd;
        this.MyEd = MyEd;
        this.MyRd = MyRd;
        this.MzEd = MzEd;
        this.MzRd = MzRd;
        Utilization = getUtilization();
        UtilizationString = getUtilizationString();
    }

    public double NEd { get; }
    public double NRd { get; }
    public double MyEd { get; }
    public double MyRd { get; }
    public double MzEd { get; }
    public double MzRd { get; }

    public double Utilization { get; }
    public string UtilizationString { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double getUtilization()
    {
        // Signs are dropped, so a negative moment counts like a positive one. Example: NEd 100
        // over NRd 1000, MyEd −50 over MyRd 200 and MzEd 0 over MzRd 100 give 0.1 + 0.25 + 0 =
        // 0.35. A zero resistance gives infinity, or NaN when its action is also zero.
        var utilization = Math.Abs(NEd) / NRd +
                              Math.Abs(MyEd) / MyRd +
                              Math.Abs(MzEd) / MzRd;
        return utilization;
    }

    private string getUtilizationString()
    {
        if (!double.IsNaN(Utilization))
        {
            // A value such as 0.347 is shown as "0.35 ≤ 1.00", and a NaN utilization gives an
            // empty string.
            var u = Math.Round(Utilization, 2);
            return $"{u} ≤ 1.00";
        }
        else
        {
            return "";
        }
    }
}

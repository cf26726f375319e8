/*
 * Computes the compression utilization as the magnitude of NEd over NcRd and formats it for
 * display. The constructor rejects a tensile force, then sets Utilization and UtilizationString in
 * that order.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// Eq. 6.9: Check compression utilization
/// NEd / NcRd ≤ 1.00
/// </summary>
public class Eq6_9_CompressionUtilization
{
    public string EquationRtfString { get; } = "u = NEd / NcRd ≤ 1.00";
    public string EquationLatexString { get; } = @"\frac{N_{Ed}}{N_{c,Rd}}";
    public string EquationNo { get; } = "Eq. 6.9";

    internal Eq6_9_CompressionUtilization(double NEd, double NcRd)
    {
        this.NEd = NEd;
        this.NcRd = NcRd;
        checkInput();
        Utilization = getUtilization();
        UtilizationString = getUtilizationString();
    }

    public double NEd { get; }
    public double NcRd { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double getUtilization()
    {
        // Compression arrives as NEd ≤ 0, so the absolute value makes the ratio positive: NEd −800
        // over NcRd 1000 gives 0.8. A NaN or non-positive NcRd gives NaN.
        if (!double.IsNaN(NcRd) && NcRd > 0.0)
        {
            var utilization = (Math.Abs(NEd) / NcRd);
            return utilization;
        }
        else
        {
            return double.NaN;
        }
    }

    private string getUtilizationString()
    {
        if (!double.IsNaN(Utilization))
        {
            var u = Math.Round(Utilization, 2);
            return $"{u} ≤ 1.00";
        }
        else
        {
            return "";
        }
    }

    private void checkInput()
    {
        // A zero force passes this test and yields a utilization of 0.
        if (NEd > 0.0) throw new ArgumentException("NEd is not Compression");
    }
}

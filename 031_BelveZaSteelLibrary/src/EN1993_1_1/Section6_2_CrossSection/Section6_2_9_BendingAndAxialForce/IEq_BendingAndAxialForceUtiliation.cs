/*
 * Describes a bending-plus-axial check result: a numeric Utilization and its text form, LaTeX and
 * number text, and a results rendering whose converter defaults to null.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
public interface IEq_BendingAndAxialForceUtiliation
{
    public double Utilization { get; }

    public string UtilizationString { get; }

    public string EquationLatexString { get; }
    public string EquationNo { get; }
    public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null);
}

/*
 * Packages a steel or timber designer together with first- and second-order FEA results for the
 * all-loads case. Each constructor rejects a null designer, then derives Utilization from the ULS
 * calculations and MaximumRelativeDeflection from the SLS calculations. The steel and timber
 * classes follow the same steps.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library;

namespace DaldaVo.Library.Models.Results;

public class AllLoadsSteelResult : AllLoadsResult
{
    internal AllLoadsSteelResult(BelveZa.Steel.Library.Models.BelveZaer designer, FEAResult firstOrderResult, FEAResult secondOrderResult)
        : base(firstOrderResult, secondOrderResult, true)
    {
        Designer = designer ?? throw new ArgumentNullException(nameof(designer));

        // A null or empty ULS collection leaves Utilization unassigned here.
        if (designer.ULSCalculations is not null && designer.ULSCalculations.Any())
        {
            Utilization = designer.ULSCalculations.GetUtilization();
        }

        // A null or empty SLS collection leaves MaximumRelativeDeflection unassigned here.
        if (designer.SLSCalculations is not null && designer.SLSCalculations.Any())
        {
            MaximumRelativeDeflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();
        }
    }

    internal BelveZa.Steel.Library.Models.BelveZaer Designer { get; }
}
/// <summary>
/// Repeats the steel derivation, using the timber designer's ULS and SLS calculations.
/// </summary>
public class AllLoadsTimberResult : AllLoadsResult
{
    internal AllLoadsTimberResult(BelveZa.Timber.Library.BelveZaer designer, FEAResult firstOrderResult, FEAResult secondOrderResult)
        : base(firstOrderResult, secondOrderResult, true)
    {
        Designer = designer ?? throw new ArgumentNullException(nameof(designer));

        if (designer.ULSCalculations is not null && designer.ULSCalculations.Any())
        {
            Utilization = designer.ULSCalculations.GetUtilization();
        }

        if (designer.SLSCalculations is not null && designer.SLSCalculations.Any())
        {
            MaximumRelativeDeflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();
        }
    }

    internal BelveZa.Timber.Library.BelveZaer Designer { get; }
}

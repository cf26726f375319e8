/*
 * Extends timber calculations for the fire case with kModfi and a list of Eq2_1_DesignStrength
 * calculations judged relevant.
 */
using System.Collections.Generic;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

namespace BelveZa.Timber.Library.Models
{

    public interface ITimberCalculationFire : ITimberCalculation, ICalculation
    {
        double kModfi { get; }
        List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations();
    }
}

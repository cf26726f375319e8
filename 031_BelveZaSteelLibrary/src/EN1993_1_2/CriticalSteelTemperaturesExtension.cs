/*
 * Combines the per-section critical temperatures into one value. It gives NaN for null or empty
 * input, NaN if any section has no value, and otherwise the highest temperature.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2
{
    public static class CriticalSteelTemperaturesExtension
    {
       
        public static double GetCriticalSteelTemperature(this IEnumerable<CriticalSteelTemperature> allCalculations)
        {
            if (allCalculations != null && allCalculations.Any())
            {
                // A single NaN section outweighs all the others, so the maximum is taken only when
                // every section has a value.
                CriticalSteelTemperature? result = allCalculations.FirstOrDefault(item => double.IsNaN(item.CriticalSteelTemperatrue));
                if (result != null)
                {
                    return result.CriticalSteelTemperatrue;
                }
                else
                {
                    return allCalculations.Max(item => item.CriticalSteelTemperatrue);
                }
            }
                

            return double.NaN;
        }
    }
}

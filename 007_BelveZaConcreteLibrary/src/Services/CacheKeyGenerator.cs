/*
 * Builds cache keys from a method name plus each parameter rounded to its own decimal count.
 */
using System.Linq;


namespace BelveZa.Concrete.Library.Services;

internal static class CacheKeyGenerator
{
    internal static string GetCacheKey(string nameOfMethod, params (double value, int roundTo)[] parameters)
    {
        string valuesAsString = string.Join("_", parameters.Select(p => WithoutNegativeZero(System.Math.Round(p.value, p.roundTo))));
        return nameOfMethod + "_" + valuesAsString;
    }

    private static double WithoutNegativeZero(double value)
    {
        // Because -0.0 == 0 is true, negative zero from rounding becomes +0, so equal values give
        // identical keys.
        return value == 0 ? 0d : value;
    }
}

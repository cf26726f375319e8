/*
 * Holds one constant V2 value over a closed X interval, with bounds compared at 6 decimals, and
 * lets a list of such lines answer the value at a position.
 */
namespace BelveZa.Concrete.Library.Services.V2Calculation;

public class V2CurveLine
{
    public V2CurveLine(double x1, double x2, double v2)
    {
        X1 = x1;
        X2 = x2;
        V2 = v2;
    }

    internal double X1 { get; }
    internal double X2 { get; }
    internal double V2 { get; }

    internal double GetV2AtX(double x)
    {
        if(Math.Round(X1,6) <= Math.Round(x,6) && Math.Round(X2,6) >= Math.Round(x,6) )
        { 
            return V2;
        }
        throw new Exception("x is outside limits");
    }
}

internal static class V2CurveLinesExtensions
{
    internal static List<double> GetV2ValuesAtX(this IEnumerable<V2CurveLine> V2CurveLines, double X)
    {
        // A position on a shared boundary matches both neighbouring lines; rounding to 8 decimals
        // and Distinct merge equal values.
        var curveLines = V2CurveLines.Where(item => Math.Round(item.X1, 6) <= Math.Round(X, 6) && Math.Round(item.X2,6) >= Math.Round(X,6));
        return curveLines.Select(item => Math.Round(item.GetV2AtX(X),8)).Distinct().ToList();
    }
}

/*
 * Returns k0 for a fire time t. It first divides t by 60, then k0 rises linearly as tFire / 20
 * below 20 and is 1.0 from 20 onward. For example, t = 600 gives tFire = 10 and k0 = 0.5.
 */
namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public class Table4_1_k0
{
    public double Getk0(double t)
    {
        double tFire = t / 60;
        if (tFire < 20)
        {
            return tFire / 20;
        }
        else if (tFire >= 20)
        {
            return 1.0;
        }
        else
        {
            // Only NaN reaches this throw, since every other value passes one of the two tests.
            throw new Exception($"Time is out of range - {tFire}");
        }
    }
    public string TableNo { get; } = "Table 4.1";

    #region Constructors

    public Table4_1_k0()
    {
    }

    #endregion
}

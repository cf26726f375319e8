/*
 * Returns a reduction coefficient for a steel temperature by linear interpolation between the two
 * TableE1 rows that bracket it. The bracketing pair is the first row at or below the input whose
 * next row is above it.
 */
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_2.AnnexE
{
    public class TableE1_ReductionFactors
    {
        public double GetReductionFactors(double SteelTemperature)
        {
            int LowIndex = -1;
            double UpperTemperature, LowTemperature, UpperRedCoef, LoweRedCoef, ReductionCoef;

          

            // The search needs TableE1 in ascending temperature order. Because of the final
            // +infinity row, any finite temperature of 1200 or more matches row 12. A negative or
            // NaN temperature matches no row, so LowIndex stays -1 and the indexing after the loop
            // throws ArgumentOutOfRangeException.
            for(int i=0; i<TableE1.Count; i++)
            {
                if(SteelTemperature >= TableE1[i].temperature
                    && SteelTemperature < TableE1[i+1].temperature)
                {
                    LowIndex = i;
                    break;
                }
            }

            UpperTemperature = TableE1[LowIndex].temperature;
            LowTemperature   = TableE1[LowIndex+1].temperature;

            UpperRedCoef = TableE1[LowIndex].reductionCoef;
            LoweRedCoef = TableE1[LowIndex+1].reductionCoef;

            // Example: 250 lies between (200, 0.89) and (300, 0.78), so the fraction is 0.5 and
            // the result is 0.89*0.5 + 0.78*0.5 = 0.835.
            ReductionCoef = LinearInterpolation(SteelTemperature,
                                                UpperTemperature,
                                                LowTemperature,
                                                UpperRedCoef,
                                                LoweRedCoef);

            return ReductionCoef;

            double LinearInterpolation(double x, double x0, double x1, double y0, double y1)
            {
                // With x1 infinite the fraction is 0, so y0 is returned; for the last row that is
                // 0.
                return y0 * (1 - (x - x0) / (x1 - x0)) + y1 * ((x - x0) / (x1 - x0));
            }
        }

        public List<(double temperature, double reductionCoef)> TableE1 = new List<(double temperature, double reductionCoef)>()
        {
                    { ( 0.0,                    1.00)},
                    { ( 100.0,                  1.00)},
                    { ( 200.0,                  0.89)},
                    { ( 300.0,                  0.78)},
                    { ( 400.0,                  0.65)},
                    { ( 500.0,                  0.53)},
                    { ( 600.0,                  0.30)},
                    { ( 700.0,                  0.13)},
                    { ( 800.0,                  0.07)},
                    { ( 900.0,                  0.05)},
                    { ( 1000.0,                 0.03)},
                    { ( 1100.0,                 0.02)},
                    { ( 1200.0,                 0.00)},
                    { ( double.PositiveInfinity,0.00)},

        };
    }
}

/*
 * Holds a temperature table with two reduction-factor columns and converts between temperature and
 * factor by linear interpolation between adjacent rows. GetReductionFactors finds the pair of rows
 * that brackets a temperature and interpolates both columns. GetSteelTemperature does the reverse
 * lookup on the first factor column only. The last row, at positive infinity, gives every
 * temperature of 1200 or more a bracket.
 */
using System;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties
{
    public class Table3_ReductionFactors
    {
        /// <summary>
        /// Rows must stay in ascending temperature order, with AllGrades non-increasing, because
        /// both lookups stop at the first pair that brackets the value.
        /// </summary>
        public List<(double SteelTemperature, double AllGrades, double gradesS420andS460)> Table3_1 = new List<(double, double, double)>()
        {
            (0 , 1.0, 1.00 ),
            (100, 1.0, 1.00 ),
            (200, 1.0, 0.90 ),
            (300, 1.0, 0.80 ),
            (400, 1.0, 0.70 ),
            (500, 0.78, 0.60),
            (600, 0.47, 0.31),
            (700, 0.23, 0.13),
            (800, 0.11, 0.09),
            (900, 0.06, 0.0675),
            (1000, 0.04, 0.045),
            (1100, 0.02, 0.0225),
            (1200, 0, 0 ),
            (double.PositiveInfinity, 0, 0),
        };

        public (double ky_theta, double kE_theta) GetReductionFactors(double SteelTemperature)
        {
            int Index = -1;
            double T1;
            double T2;
            double ky1;
            double ky2;
            double kE1;
            double kE2;

            for (int i = 0; i < Table3_1.Count; i++)
            {
                // Brackets are half-open [T_i, T_i+1). For example, 550 picks the 500 and 600
                // rows, giving ky_theta 0.625 (between 0.78 and 0.47) and kE_theta 0.455 (between
                // 0.60 and 0.31).
                if (SteelTemperature >= Table3_1[i].SteelTemperature && SteelTemperature < Table3_1[i + 1].SteelTemperature)
                {
                    Index = i;
                    break;
                }
            }

            T1 = Table3_1[Index].SteelTemperature;
            T2 = Table3_1[Index + 1].SteelTemperature;

            ky1 = Table3_1[Index].AllGrades;
            ky2 = Table3_1[Index + 1].AllGrades;

            kE1 = Table3_1[Index].gradesS420andS460;
            kE2 = Table3_1[Index + 1].gradesS420andS460;

            // The AllGrades column is returned as ky_theta and the gradesS420andS460 column as
            // kE_theta. In the infinity bracket the interpolation weight is zero, so any
            // temperature of 1200 or more yields 0 for both.
            var ky_theta = LinearInterpolation(SteelTemperature, T1, T2, ky1, ky2);
            var kE_theta = LinearInterpolation(SteelTemperature, T1, T2, kE1, kE2);

            return (ky_theta, kE_theta);

        }

        /// <summary>
        /// Calculates the steel temperature on basis of the reduction factors
        /// </summary>
        /// <param name="ky_Theta"></param>
        /// <returns></returns>
        public double GetSteelTemperature(double ky_Theta)
        { 
            // Factors at or past the ends of the range return the fixed temperatures 1199 and 20
            // without a table lookup.
            if(ky_Theta <= 0)
            {
                return 1199;
            }
            else if(ky_Theta >= 1)
            {
                return 20;
            }

            int Index = -1;
            double T1;
            double T2;
            double ky1;
            double ky2;

            for (int i = 0; i < Table3_1.Count; i++)
            {
                // Rows 0–400 all hold 1.0, so a factor just below 1 falls between the 400 and 500
                // rows. For example, 0.9 gives 400 + (0.1/0.22)·100 ≈ 445.5.
                if (ky_Theta <= Table3_1[i].AllGrades && ky_Theta > Table3_1[i + 1].AllGrades)
                {
                    Index = i;
                    break;
                }
            }

            T1 = Table3_1[Index].SteelTemperature;
            T2 = Table3_1[Index + 1].SteelTemperature;

            ky1 = Table3_1[Index].AllGrades;
            ky2 = Table3_1[Index + 1].AllGrades;

            var SteelTemperature = LinearInterpolation(ky_Theta, ky1, ky2, T1, T2);

            return SteelTemperature;
        }

        private double LinearInterpolation(double x, double x0, double x1, double y0, double y1)
        {
            // This is a weighted form of y0 + (y1 − y0)·t, where t = (x − x0)/(x1 − x0). The same
            // helper works in both directions by swapping which columns act as x and y.
            return y0 * (1 - ((x - x0) / (x1 - x0))) + y1 * ((x - x0) / (x1 - x0));
        }
    }
}

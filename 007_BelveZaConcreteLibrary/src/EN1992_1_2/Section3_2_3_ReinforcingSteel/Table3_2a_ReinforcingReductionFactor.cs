/*
 * Looks up temperature reduction factors for reinforcing steel from two fixed tables, one for
 * hot-rolled and one for cold-worked bars, each row holding a temperature with its K2 and K3
 * values. Get_fsyRatio and Get_ERatio both go through GetValues. GetValues selects the table by
 * steel type, returns the end rows directly, and otherwise interpolates linearly between the
 * neighbouring rows through gy.
 */
using BelveZa.Concrete.Library.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel
{
    public class Table3_2a_ReinforcingReductionFactor
    {

        public double Get_fsyRatio(double temp, ReinforceingSteelType reinforceingSteelType)
        {
            return GetValues(temp, reinforceingSteelType).K2;
        }

        public double Get_ERatio(double temp, ReinforceingSteelType reinforceingSteelType)
        {
            return GetValues(temp, reinforceingSteelType).K3;
        }


        /// <summary>
        /// Temperatures below the first row (0) throw. Nothing can exceed the positive-infinity
        /// last row, so above 1200 the lookup interpolates between 1200 and infinity, where both
        /// ends are zero, and the result is 0.
        /// </summary>
        private (double Temperature, double K2, double K3) GetValues(double temp, ReinforceingSteelType reinforceingSteelType)
        {
            var dataValues = GetRelevantTableValues(reinforceingSteelType);

            if (temp < dataValues.First().Temperature || temp > dataValues.Last().Temperature) throw new Exception($"temperature is out of range - {temp}");
            else if (Math.Round(temp, 3) == Math.Round(dataValues.First().Temperature, 3)) return dataValues.First();
            else if (Math.Round(temp, 3) == Math.Round(dataValues.Last().Temperature, 3)) return dataValues.Last();
            else
            {
                // The query temperature is inserted as a dummy row and the list is re-sorted, so
                // its neighbours land at index-1 and index+1. Because it is added before the table
                // rows and OrderBy is stable, a temperature equal to a table row sorts just before
                // that row. Interpolation then returns that row's exact values: for 500, x0=400
                // and x1=500, which gives y1.
                List<(double Temperature, double K2, double K3)> rangeCalculation = new();
                (double Temperature, double K2, double K3) item = new(temp, 0, 0);
                rangeCalculation.Add(item);
                rangeCalculation.AddRange(dataValues);
                rangeCalculation = rangeCalculation.OrderBy(item => item.Temperature).ToList();
                var index = rangeCalculation.FindIndex(item => item.Temperature == temp);

                var lowerValue = rangeCalculation[index - 1];
                var higherValue = rangeCalculation[index + 1];

                var x0 = lowerValue.Temperature;
                var x1 = higherValue.Temperature;
                var x = temp;
                // Example, hot-rolled at 550: K2 = 0.78 + 50*(0.47-0.78)/100 = 0.625 and K3 = 0.6
                // + 50*(0.31-0.6)/100 = 0.455.
                item.K2 = gy(x, x0, x1, lowerValue.K2, higherValue.K2);
                item.K3 = gy(x, x0, x1, lowerValue.K3, higherValue.K3);

                return item;
            }
        }

        /// <summary>
        /// Only the two named steel types have tables; any other value throws.
        /// </summary>
        private List<(double Temperature, double K2, double K3)> GetRelevantTableValues(ReinforceingSteelType reinforceingSteelType)
        {
            switch (reinforceingSteelType)
            {
                case ReinforceingSteelType.HotRolled: return TableValuesHotRolled;
                case ReinforceingSteelType.ColdWorked: return TableValuesColdFormed;
                default: throw new Exception($"Unknown Reinforceing Steel Type - {reinforceingSteelType}");
            }
        }

        /// <summary>
        /// Rows must stay sorted by temperature with the infinity row last, because GetValues
        /// treats the first and last rows as the valid range.
        /// </summary>
        public List<(double Temperature, double K2, double K3)> TableValuesHotRolled { get; } = new()
            {
                (0, 1, 1),
                (20, 1, 1),
                (100, 1, 1),
                (200, 1, 0.9),
                (300, 1, 0.8),
                (400, 1, 0.7),
                (500, 0.78, 0.6),
                (600, 0.47, 0.31),
                (700, 0.23, 0.13),
                (800, 0.11, 0.09),
                (900, 0.06, 0.07),
                (1000, 0.04, 0.04),
                (1100, 0.02, 0.02),
                (1200, 0, 0),
                (double.PositiveInfinity, 0,0)
            };

        public List<(double Temperature, double K2, double K3)> TableValuesColdFormed { get; } = new()
            {
                (0, 1, 1),
                (20, 1, 1),
                (100, 1, 1),
                (200, 1, 0.87),
                (300, 1, 0.72),
                (400, 0.94, 0.56),
                (500, 0.67, 0.40),
                (600, 0.40, 0.24),
                (700, 0.12, 0.08),
                (800, 0.11, 0.06),
                (900, 0.08, 0.05),
                (1000, 0.05, 0.03),
                (1100, 0.03, 0.02),
                (1200, 0.00, 0.00),

                (double.PositiveInfinity, 0,0)
            };

        /// <summary>
        /// Table no within Eurocode
        /// </summary>
        public string TableNo { get; } = "Table 3.2a";




        internal static double gy(double x, double x0, double x1, double y0, double y1)
        {
            //-----code for the linear interpolation of x between the values of x0 and x1 on
            //the abscissa, giving y0 and y1 as the ordinates respectively on the ordinate

            //x = abscissa value for which the interpolation has to be carried out.
            //x0 = lower grid value of the abscissa.
            //x1 = higher grid value of the abscissa.
            //y0 = lower grid value of the ordinate.
            //y1 = higher grid value of the ordinate.
            //gy = ordinate corresponding to abscissa x based on the grid.

            var gy = y0 + (x - x0) * (y1 - y0) / (x1 - x0);
            return gy;
        }

    }

}

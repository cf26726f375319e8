/*
 * Holds the concrete fire reduction table for siliceous and calcareous aggregates. For each
 * temperature the table stores the strength ratio fc0Ratio, the strain Epsilon_c1 and the ultimate
 * strain Epsilon_cu1. The public getters choose the table by aggregate and interpolate linearly
 * between the two rows that bracket the temperature.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;

using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Material;
using System;
using System.Collections.Generic;
using System.Linq;

public class Table3_1_ConcreteFireParameters
{
    /// <summary>
    /// Rows must stay in ascending T, because the lookup relies on FindIndex. The final +∞ row
    /// extends the range: above 1200 the strength ratio interpolates to 0, while the strains give
    /// NaN. Strains between 1100 and 1200 also become NaN.
    /// </summary>
    public List<(double T, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1)> TableValuesSiliceous { get; } = new List<(double T, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1)>()
    {
        (0.0, 1.00, 0.0025, 0.0200),
        (20.0, 1.00, 0.0025, 0.0200),
        (100.0, 1.00, 0.0040, 0.0225),
        (200.0, 0.95, 0.0055, 0.0250),
        (300.0, 0.85, 0.0070, 0.0275),
        (400.0, 0.75, 0.0100, 0.0300),
        (500.0, 0.60, 0.0150, 0.0325),
        (600.0, 0.45, 0.0250, 0.0350),
        (700.0, 0.30, 0.0250, 0.0375),
        (800.0, 0.15, 0.0250, 0.0400),
        (900.0, 0.08, 0.0250, 0.0425),
        (1000.0, 0.04, 0.0250, 0.0450),
        (1100.0, 0.01, 0.0250, 0.0475),
        (1200.0, 0.00, double.NaN ,double.NaN),
        (double.PositiveInfinity, 0.00, double.NaN ,double.NaN),
    };

    public List<(double T, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1)> TableValuesCalcareous { get; } = new List<(double T, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1)>()
    {
        (0.0, 1.00, 0.0025, 0.0200),
        (20.0, 1.00, 0.0025, 0.0200),
        (100.0, 1.00, 0.0040, 0.0225),
        (200.0, 0.97, 0.0055, 0.0250),
        (300.0, 0.91, 0.0070, 0.0275),
        (400.0, 0.85, 0.0100, 0.0300),
        (500.0, 0.74, 0.0150, 0.0325),
        (600.0, 0.60, 0.0250, 0.0350),
        (700.0, 0.43, 0.0250, 0.0375),
        (800.0, 0.27, 0.0250, 0.0400),
        (900.0, 0.15, 0.0250, 0.0425),
        (1000.0, 0.06, 0.0250, 0.0450),
        (1100.0, 0.02, 0.0250, 0.0475),
        (1200.0, 0.00, double.NaN ,double.NaN),
        (double.PositiveInfinity, 0.00, double.NaN ,double.NaN),
    };

    public double Get_fc0Ratio(double temp, ConcreteAggregates aggregates) => 
        GetValues(temp, aggregates).fc0Ratio;

    /// <summary>
    /// Virtual overload that reads the aggregate from the material and delegates to the enum
    /// version.
    /// </summary>
    public virtual double Get_fc0Ratio(double temp, ConcreteMaterial material) => 
        Get_fc0Ratio(temp, material.Aggregate);

    public double Get_Epsilon_c1(double temp, ConcreteAggregates aggregates) => 
        GetValues(temp, aggregates).Epsilon_c1;

    public double Get_Epsilon_cu1(double temp, ConcreteAggregates aggregates) => 
        GetValues(temp, aggregates).Epsilon_cu1;

    /// <summary>
    /// Returns a whole row: the exact first or last row when matched, otherwise a new tuple
    /// interpolated between neighbours that carries the requested temperature.
    /// </summary>
    private (double temp, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1) GetValues(double temp, ConcreteAggregates aggregates)
    {
        var tableValues = GetRelevantTableValues(aggregates);

        // Temperatures below 0 throw. Because the upper bound is +∞, no finite temperature fails
        // the upper check.
        if (temp < tableValues.First().T || temp > tableValues.Last().T)
            throw new Exception($"temperature is out of range - {temp}");

        // Matching is done after rounding to 3 decimals, so a temperature such as 0.0004 returns
        // the first row unchanged.
        if (Math.Round(temp, 3) == Math.Round(tableValues.First().T, 3))
        {
            return tableValues.First();
        }
        else if (Math.Round(temp, 3) == Math.Round(tableValues.Last().T, 3))
        {
            return tableValues.Last();
        }
        else
        {
            // temperature is inside of range 
            // find first and second temperature values
            var retVal = (temp, 0d, 0d, 0d);
            // FindIndex picks the first row with T >= temp, and the row before it is the lower
            // neighbour. For example, 450 on the siliceous table brackets 400 and 500, giving
            // fc0Ratio = 0.75 + 50 × (0.60 − 0.75) / 100 = 0.675. An exact interior match such as
            // 500 lands on that row and returns its values.
            var ind = tableValues.FindIndex(item => item.T >= temp);
            var firstValue = tableValues[ind - 1];
            var secondValue = tableValues[ind];

            // calc linear interpolation
            double x0 = firstValue.T;
            double x1 = secondValue.T;
            double x = temp;
            retVal.Item2 = gz(x, x0, x1, firstValue.fc0Ratio, secondValue.fc0Ratio);
            retVal.Item3 = gz(x, x0, x1, firstValue.Epsilon_c1, secondValue.Epsilon_c1);
            retVal.Item4 = gz(x, x0, x1, firstValue.Epsilon_cu1, secondValue.Epsilon_cu1);
            return retVal;
        }
    }

    private List<(double T, double fc0Ratio, double Epsilon_c1, double Epsilon_cu1)> GetRelevantTableValues(
        ConcreteAggregates aggregates) => aggregates switch
        {
            ConcreteAggregates.Siliceous => TableValuesSiliceous,
            ConcreteAggregates.Calcareous => TableValuesCalcareous,
            _ => throw new Exception($"Unknown concrete aggregates - {aggregates}"),
        };    

    /// <summary>
    /// Straight-line interpolation through (x0, y0) and (x1, y1). When x1 is +∞ the result is y0 if
    /// y1 equals y0, and NaN if either y value is NaN.
    /// </summary>
    internal static double gz(double x, double x0, double x1, double y0, double y1)
    {
        return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
    }
}

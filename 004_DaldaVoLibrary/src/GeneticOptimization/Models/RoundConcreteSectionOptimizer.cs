/*
 * Defines the search space for optimizing a round concrete column section, along with the
 * quantities the base optimizer asks for. Each public list holds the candidate values for one
 * gene. GetParameters orders these lists as RoundConcreteColumnFactory reads them, and
 * ConvertToConcreteColumn turns a chosen combination into column properties. The overrides then
 * derive rebar and stirrup quantities, concrete volume and a summary message from those
 * properties, using the base class's length, GetAs and settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Library.GeneticOptimization.Factories;
using DaldaVo.Library.GeneticOptimization.Helpers;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;
using DaldaVo.Library.GeneticOptimization.Enums;

namespace DaldaVo.Library.GeneticOptimization.Models;

/// <summary>
/// A method to nested model optimize in a round section.
/// </summary>
public class RoundConcreteSectionOptimizer : ConcreteColumnSectionOptimizer
{
    /// <summary>
    /// A single default entry keeps the diameter fixed unless a different list is set at
    /// initialization.
    /// </summary>
    public List<double> pDiameter { get; init; } = new()
    {
        0.25
    };

    public List<double> pStirrupSize { get; init; } = new()
    {
        0.006,
        0.008
    };

    public List<double> pStirrupSpacing { get; init; } = GetStirrupSpacingOptions(); // 50mm-500mm with 10mm increments

    public List<double> pRebarSize { get; init; } = new()
    {
        0.008,
        0.010,
        0.012,
        0.014,
        0.016,
        0.02
    };

    public List<int> pNumberOfRebars { get; init; } = new()
    {
        2,
        3,
        4,
        5
    };



    /// <summary>
    /// Initialize a nested model optimization with the specified model and settings.
    /// </summary>
    /// <param name="daldaVoModel"></param>
    /// <param name="optimizeMethod"></param>
    public RoundConcreteSectionOptimizer(DaldaVoModel daldaVoModel, OptimizeMethod optimizeMethod) : base(daldaVoModel, optimizeMethod)
    {
    }

    /// <summary>
    /// This order is the positional contract with RoundConcreteColumnFactory: diameter, strength,
    /// stirrup size, stirrup spacing, bar diameter, bar count.
    /// </summary>
    public override ParameterCollection GetParameters()
    {
        return new ParameterCollection
        {
            new Parameter(pDiameter),
            new Parameter(pConcreteStrengths),
            new Parameter(pStirrupSize),
            new Parameter(pStirrupSpacing),
            new Parameter(pRebarSize),
            new Parameter(pNumberOfRebars)
        };
    }

    public override ConcreteColumnProperties ConvertToConcreteColumn(ParameterCollection parameters)
    {
        return RoundConcreteColumnFactory.GetConcreteColumn(parameters, AggregateSize, ConcreteCover,
            LongitudinalReinforcement, StirrupReinforcement, CustomConcreteStrengthClass);
    }

    protected override double GetAsStirrup(ConcreteColumnProperties concreteColumn)
    {
        return GetAsStirrup((concreteColumn as RoundConcreteColumnProperties))!;
    }

    protected override int GetNumberOfRebars(ConcreteColumnProperties concreteColumn)
    {
        // The hard cast throws for any other properties type; only a null column falls back to 0.
        return ((RoundConcreteColumnProperties)concreteColumn)?.NumberRebars ?? 0;
    }

    /// <summary>
    /// Returns the largest value in pRebarSize.
    /// </summary>
    protected override double FindMaxRebarSize()
    {
        return pRebarSize.Max();
    }

    protected override double GetLengthRebars(ConcreteColumnProperties concreteColumn)
    {
        return GetLengthRebars(((RoundConcreteColumnProperties)concreteColumn).Cover);
    }

    protected override double GetAsFromLongitudinalRebars(double lengthRebars, ConcreteColumnProperties concreteColumn)
    {
        return GetAsFromLongitudinalRebars(lengthRebars, concreteColumn as RoundConcreteColumnProperties);
    }

    private double GetStirrupLength(RoundConcreteColumnProperties concreteColumn)
    {
        // Stirrup length is the circumference inside the cover plus a fixed 0.05; e.g. diameter
        // 0.25 and cover 0.03 give 0.19·π ≈ 0.597, plus 0.05 ≈ 0.647.
        double diameter = concreteColumn.Diameter - 2 * concreteColumn.Cover;
        double circumference = diameter * Math.PI;
        double stirrupLength = circumference + + 0.05;
        return stirrupLength;
    }
    
    /// <summary>
    /// The length from GetLength is divided by the spacing and rounded up, e.g. length 3.0 and
    /// spacing 0.2 give 15, then 17 with the two extra; no stirrups or a null column give 0.
    /// </summary>
    private int GetNumberOfStirrups(RoundConcreteColumnProperties concreteColumn)
    {
        // + 2 for top and bottom stirrup
        int numberOfStirrups = concreteColumn?.Stirrups != null
            ? (int)Math.Ceiling(GetLength()/concreteColumn.Stirrups?.Spacing ?? 0) + 2
            : 0;
        return numberOfStirrups;
    }

    private double GetAsFromLongitudinalRebars(double lengthRebars, RoundConcreteColumnProperties concreteColumn)
    {
        // The result is the length times the bar count times the GetAs value of one bar diameter;
        // the length comes from the caller.
        double asRebars = lengthRebars *
                          (concreteColumn.NumberRebars *
                           GetAs(concreteColumn.RebarDiameter));
        return asRebars;
    }

    private double GetAsStirrup(RoundConcreteColumnProperties concreteColumn)
    {
        var numberOfStirrups = GetNumberOfStirrups(concreteColumn);
        var stirrupLength = GetStirrupLength(concreteColumn);
        // The result is the stirrup count times the GetAs value of the stirrup diameter times one
        // stirrup length.
        double AsStirrup = numberOfStirrups * GetAs(concreteColumn?.Stirrups?.Diameter) * stirrupLength;
        return AsStirrup;
    }
    
    /// <summary>
    /// Steps down from 0.50 by 0.01 and stops once a value falls below 0.05; rounding to three
    /// decimals removes floating-point drift from i * 0.01, and the final sort keeps the list
    /// descending.
    /// </summary>
    private static List<double> GetStirrupSpacingOptions()
    {
        var spacingOptions = new List<double>();
        for(int i = 0; i < 100; i++)
        {
            double cutoff = 0.05;
            double start = 0.50;
            double spacing = start - i * 0.01;
            if (spacing < cutoff)
            {
                break;
            }
            spacingOptions.Add(Math.Round(spacing,3));
        }
        return spacingOptions.OrderByDescending(item => item).ToList();
    }

    protected override double GetConcreteVolume(ConcreteColumnProperties concreteColumn1)
    {
        // Any other properties type throws ArgumentException rather than producing a volume.
        if (concreteColumn1 is not RoundConcreteColumnProperties concreteColumn)
            throw new ArgumentException("Invalid concrete column properties type.");

        double radius = concreteColumn.Diameter / 2;
        double length = GetLength(); // Full height of column

        // Volume is π r² times the length, e.g. diameter 0.25 and length 3.0 give π·0.125²·3 ≈
        // 0.147.
        double concreteVolume = Math.PI * Math.Pow(radius, 2) * length;
        return concreteVolume;
    }

    protected override string OptimizeForAsPlusLayupMessage(ConcreteColumnProperties concreteColumn, double ReinforcementInkg)
    {
        int numberOfRebars = GetNumberOfRebars(concreteColumn);
        int numberOfStirrups = GetNumberOfStirrups(concreteColumn as RoundConcreteColumnProperties);
        // The reinforcement figure is formatted with no decimals and with the current culture's
        // group separators.
        string message =
            $"Number of Stirrups: {numberOfStirrups}\n" +
            $" Number of longitudinal reinforcement: {numberOfRebars}\n" +
            $" Reinforcement: {ReinforcementInkg:N0} kg";
        return message;
    }
}

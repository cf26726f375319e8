/*
 * Builds concrete wall properties for the genetic optimizer. The parameter overload unpacks an
 * optimizer parameter collection by position and delegates to the value overload. That overload
 * checks the rebar net count, places the primary net and an optional secondary net from the wall
 * face, and picks a standard or custom strength class. Walls carry their reinforcement in nets, so
 * stirrups are left null.
 */
using System;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Materials;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.GeneticOptimization.Factories;

internal static class ConcreteWallFactory
{
    internal static ConcreteWallProperties GetConcreteColumn(double thickness, string concreteStrength,
        int numberOfRebarNet, double primaryDiameter, double primarySpacing, double? secondaryDiameter,
        double? secondarySpacing, double aggregateSize, double concreteCover, Reinforcement longitudinalReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        // Only one or two nets are accepted; any other count throws before any geometry is
        // computed.
        if (numberOfRebarNet != 2 && numberOfRebarNet != 1)
        {
            throw new Exception("Number of rebar nets must be 1 or 2");
        }

        // One net sits at mid-thickness, e.g. thickness 0.2 gives 0.1; with two nets it sits at
        // cover plus half the bar diameter, e.g. cover 0.03 and diameter 0.012 give 0.036.
        var primaryDistanceFromEdge = GetPrimaryReinforcementNetDistance(
            numberOfRebarNet, thickness, concreteCover, primaryDiameter);

        var primaryRebarNet = new RebarNet()
        {
            Diameter = primaryDiameter,
            Spacing = primarySpacing,
            DistanceFromEdge = primaryDistanceFromEdge
        };

        RebarNet? secondaryRebarNet = null;

        // If two nets are requested but the secondary diameter or spacing is null, no second net
        // is built and SecondaryRebarNet stays null.
        if (numberOfRebarNet == 2 && secondaryDiameter != null && secondarySpacing != null)
        {
            var secondaryDistanceFromEdge = GetSecondaryReinforcementNetDistance(
                numberOfRebarNet, concreteCover, (double)secondaryDiameter);
            secondaryRebarNet = new RebarNet()
            {
                Diameter = (double)secondaryDiameter,
                Spacing = (double)secondarySpacing,
                DistanceFromEdge = secondaryDistanceFromEdge
            };
        }

        ConcreteStrengthClass concreteStrengthClass;
        // The exact string "Custom" selects the caller's class, which is not given the aggregate
        // size; any other string is taken as a standard class name.
        if (concreteStrength != "Custom")
        {
            concreteStrengthClass =
                new StandardConcreteStrengthClass(concreteStrength) { AggregateSize = aggregateSize };
        }
        else
        {
            concreteStrengthClass = customConcreteStrengthClass;
        }

        var ConcreteWallProperties = new ConcreteWallProperties()
        {
            ConcreteStrengthClass = concreteStrengthClass,
            Cover = concreteCover,
            Thickness = thickness,
            LongitudinalReinforcement = longitudinalReinforcement,
            Stirrups = null,
            PrimaryRebarNet = primaryRebarNet,
            SecondaryRebarNet = secondaryRebarNet,
        };
        return ConcreteWallProperties;
    }

    internal static ConcreteWallProperties? GetConcreteColumn(ParameterCollection? parameters,
        double aggregateSize,
        double concreteCover, Reinforcement longitudinalReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        if (parameters is not null)
        {
            // Positions are 0 thickness, 1 strength name, 2 net count, 3 and 4 primary diameter
            // and spacing, 5 and 6 nullable secondary diameter and spacing; each Value must hold
            // exactly the cast type or the unboxing throws.
            double thickness = (double)parameters[0].Value;
            string concreteStrength = (string)parameters[1].Value;
            int numberOfRebarNet = (int)parameters[2].Value;
            double primaryDiameter = (double)parameters[3].Value;
            double primarySpacing = (double)parameters[4].Value;
            double? secondaryDiameter = (double?)parameters[5].Value;
            double? secondarySpacing = (double?)parameters[6].Value;

            var concreteColumn = GetConcreteColumn(thickness, concreteStrength, numberOfRebarNet, primaryDiameter,
                primarySpacing, secondaryDiameter, secondarySpacing, aggregateSize, concreteCover,
                longitudinalReinforcement, customConcreteStrengthClass);
            return concreteColumn;
        }

        // A null collection yields null instead of a wall.
        return null;
    }

    private static double GetPrimaryReinforcementNetDistance(int numberOfRebarNet, double thickness,
        double concreteCover, double primaryDiameter)
    {
        if (numberOfRebarNet == 1)
        {
            return thickness / 2;
        }
        else if (numberOfRebarNet == 2)
        {
            return concreteCover + primaryDiameter / 2;
        }
        else
        {
            throw new Exception("Wrong number of rebar nets");
        }
    }

    private static double GetSecondaryReinforcementNetDistance(int numberOfRebarNet, double concreteCover,
        double secondaryDiameter)
    {
        if (numberOfRebarNet == 2)
        {
            return concreteCover + secondaryDiameter / 2;
        }

        return 0;
    }
}

/*
 * Builds round concrete column properties for the genetic optimizer. The parameter overload reads
 * a parameter collection by position and hands the values to the value overload. That overload
 * picks a standard or custom strength class and assembles the section with a stirrup set and a
 * count of longitudinal bars of one diameter.
 */
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Materials;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.GeneticOptimization.Factories;

internal static class RoundConcreteColumnFactory
{
    internal static RoundConcreteColumnProperties GetConcreteColumn(double diameter, string concreteStrength,
        double stirrupSize, double stirrupSpacing, double rebarDiameter, int numberOfRebars, double aggregateSize,
        double concreteCover, Reinforcement longitudinalReinforcement,
        Reinforcement stirrupReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        ConcreteStrengthClass concreteStrengthClass;
        // Only the exact string "Custom" selects the caller's class, which is not given the
        // aggregate size; other strings name a standard class that is built with the given
        // aggregate size.
        if (concreteStrength != "Custom")
        {
            concreteStrengthClass =
                new StandardConcreteStrengthClass(concreteStrength) { AggregateSize = aggregateSize };
        }
        else
        {
            concreteStrengthClass = customConcreteStrengthClass;
        }

        var roundConcreteColumn = new RoundConcreteColumnProperties()
        {
            ConcreteStrengthClass = concreteStrengthClass,
            Cover = concreteCover,
            Diameter = diameter,
            LongitudinalReinforcement = longitudinalReinforcement,
            Stirrups = new Stirrups()
            {
                Diameter = stirrupSize,
                Spacing = stirrupSpacing,
                Material = stirrupReinforcement
            },
            RebarDiameter = rebarDiameter,
            NumberRebars = numberOfRebars,
        };
        return roundConcreteColumn;
    }

    internal static RoundConcreteColumnProperties? GetConcreteColumn(ParameterCollection? parameters,
        double aggregateSize,
        double concreteCover, Reinforcement longitudinalReinforcement,
        Reinforcement stirrupReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        if (parameters is not null)
        {
            // Positions are 0 diameter, 1 strength name, 2 stirrup size, 3 stirrup spacing, 4 bar
            // diameter and 5 bar count, and each cast needs Value to hold exactly that type;
            // RoundConcreteSectionOptimizer.GetParameters builds the collection in this order.
            double diameter = (double)parameters[0].Value;
            string concreteStrength = (string)parameters[1].Value;
            double stirrupSize = (double)parameters[2].Value;
            double stirrupSpacing = (double)parameters[3].Value;
            double rebarDiameter = (double)parameters[4].Value;
            int numberOfRebars = (int)parameters[5].Value;

            var roundConcreteColumn = GetConcreteColumn(diameter, concreteStrength, stirrupSize, stirrupSpacing,
                rebarDiameter, numberOfRebars, aggregateSize, concreteCover, longitudinalReinforcement,
                stirrupReinforcement, customConcreteStrengthClass);
            return roundConcreteColumn;
        }

        // A null collection yields null.
        return null;
    }
}

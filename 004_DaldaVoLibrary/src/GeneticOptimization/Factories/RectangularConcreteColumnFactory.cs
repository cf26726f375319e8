/*
 * Builds rectangular concrete column properties for the genetic optimizer. The parameter overload
 * reads a parameter collection by position and passes the values to the value overload. That
 * overload picks a standard or custom strength class and assembles the section, with stirrups made
 * from the given size, spacing and stirrup reinforcement.
 */
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Materials;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.GeneticOptimization.Factories;

internal static class RectangularConcreteColumnFactory
{
    /// <summary>
    /// The height argument is stored as Depth, and corner, top-and-bottom and side bars each get
    /// their own diameter.
    /// </summary>
    internal static RectangularConcreteColumnProperties GetConcreteColumn(double width, double height,
        string concreteStrength, double stirrupSize, double stirrupSpacing, double cornerSize, double topBottomSize,
        double sidesSize, int numberOfSideRebars, int numberOfTopBottomRebars, double aggregateSize,
        double concreteCover, Reinforcement longitudinalReinforcement,
        Reinforcement stirrupReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        ConcreteStrengthClass concreteStrengthClass;
        // The exact string "Custom" uses the caller's strength class unchanged, without the
        // aggregate size; any other string is treated as a standard class name.
        if (concreteStrength != "Custom")
        {
            concreteStrengthClass =
                new StandardConcreteStrengthClass(concreteStrength) { AggregateSize = aggregateSize };
        }
        else
        {
            concreteStrengthClass = customConcreteStrengthClass;
        }

        var rectangularConcreteColumn = new RectangularConcreteColumnProperties()
        {
            ConcreteStrengthClass = concreteStrengthClass,
            Cover = concreteCover,
            Depth = height,
            Width = width,
            LongitudinalReinforcement = longitudinalReinforcement,
            Stirrups = new Stirrups()
            {
                Diameter = stirrupSize,
                Spacing = stirrupSpacing,
                Material = stirrupReinforcement
            },
            CornerRebarDiameter = cornerSize,
            TopAndBottomRebarDiameter = topBottomSize,
            SideRebarDiameter = sidesSize,
            NumberOfSideRebars = numberOfSideRebars,
            NumberOfTopAndBottomRebars = numberOfTopBottomRebars,
        };
        return rectangularConcreteColumn;
    }

    internal static RectangularConcreteColumnProperties? GetConcreteColumn(ParameterCollection? parameters,
        double aggregateSize,
        double concreteCover, Reinforcement longitudinalReinforcement,
        Reinforcement stirrupReinforcement,
        ConcreteStrengthClass customConcreteStrengthClass)
    {
        if (parameters is not null)
        {
            // Positions 0 to 7 hold width, height, strength name, stirrup size and spacing, and
            // the corner, top-and-bottom and side bar diameters; the casts need each Value to hold
            // exactly those types.
            double width = (double)parameters[0].Value;
            double height = (double)parameters[1].Value;
            string concreteStrength = (string)parameters[2].Value;
            double stirrupSize = (double)parameters[3].Value;
            double stirrupSpacing = (double)parameters[4].Value;
            double cornerSize = (double)parameters[5].Value;
            double topBottomSize = (double)parameters[6].Value;
            double sidesSize = (double)parameters[7].Value;
            // Index 9 is read as the side-bar count and index 8 as the top-and-bottom count, the
            // reverse of the argument order below, so the collection has to hold them in that
            // order.
            int numberOfSideRebars = (int)parameters[9].Value;
            int numberOfTopBottomRebars = (int)parameters[8].Value;

            var rectangularConcreteColumn = GetConcreteColumn(width, height, concreteStrength, stirrupSize,
                stirrupSpacing, cornerSize, topBottomSize, sidesSize, numberOfSideRebars, numberOfTopBottomRebars,
                aggregateSize, concreteCover, longitudinalReinforcement, stirrupReinforcement,
                customConcreteStrengthClass);
            return rectangularConcreteColumn;
        }

        // A null collection yields null.
        return null;
    }
}

/*
 * Holds a round column's diameter, cover, concrete class, longitudinal reinforcement, one bar
 * diameter with a bar count, and stirrups. Numeric values start at 0, and the materials start at
 * standard defaults.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.ColumnProperties;

using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

/// <summary>
/// A round reinforced concrete column.
/// </summary>
internal class RoundConcreteColumnProperties : ConcreteColumnProperties
{
    public double Diameter { get; set; }

    public double Cover { get; set; }

    public ConcreteStrengthClass ConcreteStrengthClass { get; set; } = new StandardConcreteStrengthClass();

    public Reinforcement LongitudinalReinforcement { get; set; } = StandardReinforcement.Y;

    public double RebarDiameter { get; set; }

    public int NumberRebars { get; set; }

    public Stirrups Stirrups { get; set; } = new();
}

/*
 * Holds a concrete wall strip's thickness, cover, concrete class and reinforcement nets. The
 * materials default to a parameterless StandardConcreteStrengthClass and StandardReinforcement.Y,
 * while Thickness and Cover start at zero.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.ColumnProperties;

using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Materials.Concrete;

/// <summary>
/// A reinforced concrete wall strip.
/// </summary>
internal class ConcreteWallProperties : ConcreteColumnProperties
{
    public double Thickness { get; set; }

    public double Cover { get; set; }

    public ConcreteStrengthClass ConcreteStrengthClass { get; set; } = new StandardConcreteStrengthClass();

    public Reinforcement LongitudinalReinforcement { get; set; } = StandardReinforcement.Y;

    public RebarNet PrimaryRebarNet { get; set; } = new();

    /// <summary>
    /// Optional, and null by default, unlike PrimaryRebarNet.
    /// </summary>
    public RebarNet? SecondaryRebarNet { get; set; }

    public Stirrups Stirrups { get; set; } = new();
}

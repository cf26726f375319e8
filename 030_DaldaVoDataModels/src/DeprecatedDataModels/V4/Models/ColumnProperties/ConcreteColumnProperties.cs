/*
 * Describes a concrete column by its size, cover, materials, rebar layout and stirrups, saved
 * inside the wrapper that ColumnPropertiesConverter writes.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.ColumnProperties;

using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete;

/// <summary>
/// A rectangular reinforced concrete column.
/// </summary>
internal class ConcreteColumnProperties : ColumnProperties
{
    public double Width { get; set; }

    public double Depth { get; set; }

    public double Cover { get; set; }

    public ConcreteStrengthClass ConcreteStrengthClass { get; set; } = StandardConcreteStrengthClass.C30;

    public Reinforcement LongitudinalReinforcement { get; set; } = StandardReinforcement.Y;

    /// <summary>
    /// Diameters and bar counts start at 0, so a new instance describes no rebars until they are
    /// set.
    /// </summary>
    public double CornerRebarDiameter { get; set; }

    public double SideRebarDiameter { get; set; }

    public double TopAndBottomRebarDiameter { get; set; }

    public int NumberOfSideRebars { get; set; }

    public int NumberOfTopAndBottomRebars { get; set; }

    public Stirrups Stirrups { get; set; } = new();
}

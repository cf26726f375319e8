namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.ColumnProperties;

/// <summary>
/// Base of the concrete column shapes.
/// </summary>
internal abstract class ConcreteColumnProperties : ColumnProperties
{
}

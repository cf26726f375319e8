namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.ColumnProperties;

/// <summary>
/// Base of the concrete column shapes.
/// </summary>
internal abstract class ConcreteColumnProperties : ColumnProperties
{
}

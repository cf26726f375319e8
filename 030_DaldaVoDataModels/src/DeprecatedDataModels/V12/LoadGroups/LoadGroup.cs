/*
 * Holds a load group's type, optional custom psi 0, 1 and 2 factors, and a custom load duration.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups;

internal class LoadGroup
{
    /// <summary>
    /// Name is the only non-null member; it defaults to "Default load group", which stays when the
    /// JSON omits it.
    /// </summary>
    public string Name { get; set; } = "Default load group";
    public LoadGroupType? Type { get; set; } = null;
    public double? CustomPsi0 { get; set; } = null;
    public double? CustomPsi1 { get; set; } = null;
    public double? CustomPsi2 { get; set; } = null;
    public LoadDuration? CustomLoadDuration { get; set; } = null;
}

/*
 * Root of the version 12 saved model. It gathers fire, design, buckling and documentation
 * settings, load groups and cases, supports, column properties, and four separate combination
 * lists for ULS, SLS, fire and ALS. Every section is nullable and starts null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;
using DaldaVo.DataModels.Internals;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12;

internal class DaldaVoDataModel : ISavbleDaldaVoModel
{
    /// <summary>
    /// This property is get-only, so the JSON serializer writes it but never sets it on read, and a
    /// read model always reports 12.
    /// </summary>
    public int Version { get; } = 12;
    public FireSettings? FireSettings { get; set; } = null;
    public List<LoadGroup>? LoadGroups { get; set; } = null;
    public List<LoadCase>? LoadCases { get; set; } = null;
    public List<Support>? Supports { get; set; } = null;
    public List<LoadCombination>? ULSLoadCombinations { get; set; } = null;
    public List<LoadCombination>? SLSLoadCombinations { get; set; } = null;
    public List<LoadCombination>? FireLoadCombinations { get; set; } = null;
    public List<LoadCombination>? ALSLoadCombinations { get; set; } = null;
    public ColumnProperties? ColumnProperties { get; set; } = null;
    public DesignSettings? DesignSettings { get; set; } = null;
    public BucklingSettings? BucklingSettings { get; set; } = null;
    public DocumentationSettings? DocumentationSettings { get; set; } = null;
}

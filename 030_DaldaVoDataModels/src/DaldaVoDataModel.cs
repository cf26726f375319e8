/*
 * Root of a model in the current file format. It holds fire, design, buckling and documentation
 * settings, column properties, supports, load groups and load cases. Load combinations are kept in
 * four lists by kind. Every member is nullable, so keys missing from the JSON are read as null.
 */
using DaldaVo.DataModels.Internals;
using DaldaVo.DataModels.LoadCombinations;
using DaldaVo.DataModels.LoadGroups;
using DaldaVo.DataModels.Settings;
using DaldaVo.DataModels.Supports;

namespace DaldaVo.DataModels;

public class DaldaVoDataModel : ISavbleDaldaVoModel
{
    #region Properties

    /// <summary>
    /// This property is get-only, so the serializer writes 13 into the JSON but ignores the stored
    /// value when reading. DataAccessService reads a file's number through its internal type to
    /// choose an upgrade path.
    /// </summary>
    public int Version { get; } = 13;
    public FireSettings? FireSettings { get; set; }
    public List<LoadGroup>? LoadGroups { get; set; }
    public List<LoadCase>? LoadCases { get; set; }
    public List<Support>? Supports { get; set; }
    public List<LoadCombination>? ULSLoadCombinations { get; set; }
    public List<LoadCombination>? SLSLoadCombinations { get; set; }
    public List<LoadCombination>? FireLoadCombinations { get; set; }
    public List<LoadCombination>? ALSLoadCombinations { get; set; }
    public ColumnProperties? ColumnProperties { get; set; }
    public DesignSettings? DesignSettings { get; set; }
    public BucklingSettings? BucklingSettings { get; set; }
    public DocumentationSettings? DocumentationSettings { get; set; }

    #endregion
}

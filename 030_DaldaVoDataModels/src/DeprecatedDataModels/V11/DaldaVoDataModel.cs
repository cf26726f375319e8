/*
 * Root of a saved model in this format, joining fire, design, buckling and documentation settings,
 * load groups and cases, supports, column properties and four separate load combination lists for
 * ULS, SLS, fire and ALS. Every section is nullable, so a file lacking one deserializes with that
 * property left null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Supports;
using DaldaVo.DataModels.Internals;
using System.Collections.Generic;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11
{
    internal class DaldaVoDataModel : ISavbleDaldaVoModel
    {
        /// <summary>
        /// This property is get-only, so serialization writes 11 but System.Text.Json does not set
        /// it when reading; a loaded instance reports 11 whatever the file holds.
        /// </summary>
        public int Version { get; } = 11;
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
    }
}

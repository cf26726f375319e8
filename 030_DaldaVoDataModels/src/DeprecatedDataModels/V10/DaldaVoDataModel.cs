/*
 * Holds a complete version-10 project as one object tree. It gathers fire, design, buckling and
 * documentation settings, load groups, load cases, supports, column properties and three separate
 * combination lists for ULS, SLS and fire. Links between parts are plain strings rather than
 * object references: a load case names its group as a string.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Services;
using DaldaVo.DataModels.Internals;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10
{
    internal class DaldaVoDataModel: ISavbleDaldaVoModel
    {
        /// <summary>
        /// Get-only with a fixed value of 10; System.Text.Json writes it but does not set it when
        /// reading, so a loaded instance keeps 10.
        /// </summary>
        public int Version { get; } = 10;

        public FireSettings FireSettings { get; set; }

        public List<LoadGroup> LoadGroups { get; set; }

        public List<LoadCase> LoadCases { get; set; }

        public List<Support> Supports { get; set; }

        public List<LoadCombination> ULSLoadCombinations { get; set; }

        public List<LoadCombination> SLSLoadCombinations { get; set; }

        public List<LoadCombination> FireLoadCombinations { get; set; }

        public ColumnProperties ColumnProperties { get; set; }

        public DesignSettings DesignSettings { get; set; }

        public BucklingSettings BucklingSettings { get; set; }

        public DocumentationSettings DocumentationSettings { get; set; }
    }
}

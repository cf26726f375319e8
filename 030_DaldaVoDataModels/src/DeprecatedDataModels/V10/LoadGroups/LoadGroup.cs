using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups
{
    /// <summary>
    /// data model for a load group - all load cases are a part of a load group and different settings can be applied to calculations depending on load group
    /// </summary>
    internal class LoadGroup
    {
        /// <summary>
        /// New instances get this name, and it remains whenever the JSON lacks a Name.
        /// </summary>
        public string Name { get; set; } = "Default load group";

        public LoadGroupType? Type { get; set; }

        /// <summary>
        /// Psi values that override the ones taken from the group type.
        /// </summary>
        public double? CustomPsi0 { get; set; }

        public double? CustomPsi1 { get; set; }

        public double? CustomPsi2 { get; set; }

        public LoadDuration? CustomLoadDuration { get; set; }
    }
}

/*
 * Describes a load group with a type and optional custom psi factors and load duration, which
 * LoadCase.LoadGroup refers to by name.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups
{
    internal class LoadGroup
    {
        /// <summary>
        /// An instance built without a name gets this default.
        /// </summary>
        public string Name { get; set; } = "Default load group";
        public LoadGroupType? Type { get; set; }
        public double? CustomPsi0 { get; set; }
        public double? CustomPsi1 { get; set; }
        public double? CustomPsi2 { get; set; }
        public LoadDuration? CustomLoadDuration { get; set; }
    }
}

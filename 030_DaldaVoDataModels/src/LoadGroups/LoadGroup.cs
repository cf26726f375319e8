/*
 * Describes a load group with an optional type, optional custom psi factors and an optional custom
 * load duration.
 */
namespace DaldaVo.DataModels.LoadGroups
{
    public class LoadGroup
    {
        /// <summary>
        /// A new group gets this name unless another is assigned. The other properties start as
        /// null.
        /// </summary>
        public string Name { get; set; } = "Default load group";

        public LoadGroupType? Type { get; set; }

        public double? CustomPsi0 { get; set; }

        public double? CustomPsi1 { get; set; }

        public double? CustomPsi2 { get; set; }

        public LoadDuration? CustomLoadDuration { get; set; }
    }
}

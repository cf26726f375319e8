/*
 * Gives the condition of one degree of freedom as a type and a spring stiffness.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Supports
{
    internal class SupportCondition
    {
        public SupportConditionType? Type { get; set; }
        public double? SpringStiffness { get; set; }
    }
}

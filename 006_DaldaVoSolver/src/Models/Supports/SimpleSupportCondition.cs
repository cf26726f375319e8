using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Supports
{
    /// <summary>
    /// Maps a bool to a Fixed or Free support condition. It never produces Spring.
    /// </summary>
    public class SimpleSupportCondition : ISupportCondition
    {
        public SimpleSupportCondition(bool isFixed)
        {
            if (isFixed)
                Type = SupportConditionType.Fixed;
            else
                Type = SupportConditionType.Free;
        }

        public SupportConditionType Type { get; }
    }
}

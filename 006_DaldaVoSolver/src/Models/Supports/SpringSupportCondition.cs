namespace DaldaVo.Solver.Models.Supports
{
    /// <summary>
    /// Support condition whose Type is always Spring, with a stiffness value.
    /// </summary>
    public class SpringSupportCondition : ISupportCondition
    {
        public SpringSupportCondition(double springStiffness)
        {
            // Stiffness must be positive and below double.MaxValue. NaN, zero, negatives and
            // infinity throw ArgumentOutOfRangeException.
            if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(springStiffness));

            SpringStiffness = springStiffness;
        }

        public Enums.SupportConditionType Type { get; } = Enums.SupportConditionType.Spring;

        public double SpringStiffness { get; }
    }
}

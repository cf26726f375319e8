using System;
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Supports
{
    /// <summary>
    /// The fixed support condition for a support
    /// </summary>
    class FixedPlasticSupportCondition : ISupportCondition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedPlasticSupportCondition"/> class
        /// </summary>
        /// <param name="maxTension">The maximum tension force the support can resist before collapsing</param>
        /// <param name="maxCompression">The maximum compression force the support can resist before collapsing</param>
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        public FixedPlasticSupportCondition(double? maxTension = null, double? maxCompression = null)
        {
            // Null means no capacity limit. A given value must be finite and positive, so NaN,
            // zero, negatives, infinity and MaxValue throw.
            if (maxTension is not null) if (double.IsNaN(maxTension.Value) || maxTension.Value <= 0 || maxTension.Value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(maxTension));
            MaxTension = maxTension;
            // The same rule applies to compression: null is unlimited, and otherwise the value
            // must be strictly between 0 and MaxValue.
            if (maxCompression is not null) if (double.IsNaN(maxCompression.Value) || maxCompression.Value <= 0 || maxCompression.Value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(maxCompression));
            MaxCompression = maxCompression;
        }

        /// <inheritdoc />
        public SupportConditionType Type { get; } = SupportConditionType.Fixed;
        /// <inheritdoc />
        public double? MaxTension { get; }
        /// <inheritdoc />
        public double? MaxCompression { get; }
    }
}

using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V1.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Supports
{
    /// <summary>
    /// Represent a support condition with spring stiffness
    /// </summary>
    [JsonConverter(typeof(SupportConditionConverter))]
    internal class SpringSupportCondition : SupportCondition
    {
        /// <summary>
        /// Initalize a support condition with spring stiffness
        /// </summary>
        /// <param name="springStiffness">The spring stiffness</param>
        public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
        {
            // The stiffness is fixed at construction; a different stiffness needs a new instance.
            SpringStiffness = springStiffness;
        }

        /// <summary>
        /// Gets the spring stiffness
        /// </summary>
        public double SpringStiffness { get; }
    }
}

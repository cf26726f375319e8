using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V1.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Supports
{
    /// <summary>
    /// Represent a support condition
    /// </summary>
    [JsonConverter(typeof(SupportConditionConverter))]
    internal class SupportCondition
    {
        /// <summary>
        /// Initalize a support condition
        /// </summary>
        /// <param name="isFixed">Indicates if the support condition is fixed. If false, then the condition will be set as free.</param>
        public SupportCondition(bool isFixed)
        {
            // The public constructor can only produce fixed or free; other types such as spring
            // come from the protected constructor used by subclasses.
            if (isFixed)
            {
                Type = SupportConditionType.Fixed;
            }
            else
            {
                Type = SupportConditionType.Free;
            }
        }

        /// <summary>
        /// Initialize a support condition of specific type
        /// </summary>
        /// <param name="type">The condition type</param>
        protected SupportCondition(SupportConditionType type)
        {
            // Type is read-only, so a condition never changes after construction; a support
            // changes it by swapping in a new instance.
            Type = type;
        }

        /// <summary>
        /// Gets the support condition type
        /// </summary>
        public SupportConditionType Type { get; }

        /// <summary>
        /// Prints only the type, so a spring condition does not show its stiffness here.
        /// </summary>
        public override string ToString()
        {
            return $"{Type}";
        }
    }
}

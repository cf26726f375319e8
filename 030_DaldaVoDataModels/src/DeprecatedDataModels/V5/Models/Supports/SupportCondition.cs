/*
 * An immutable support condition whose only state is its type. The public constructor yields only
 * Fixed or Free, while derived types such as the spring condition pass another type through the
 * protected constructor.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports
{
    [JsonConverter(typeof(SupportConditionConverter))]
    internal class SupportCondition
    {
        public SupportCondition(bool isFixed)
        {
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
        /// This must only be used by derived classes, ie: for values that requires some value
        /// </summary>
        protected SupportCondition(SupportConditionType type)
        {
            Type = type;
        }

        public SupportConditionType Type { get; }

        /// <summary>
        /// Returns the enum name of Type, for example Fixed.
        /// </summary>
        public override string ToString()
        {
            return $"{Type}";
        }
    }
}

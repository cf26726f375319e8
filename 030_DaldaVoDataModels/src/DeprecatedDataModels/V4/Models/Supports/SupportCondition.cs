/*
 * An immutable support condition whose Type is set once at construction. The public constructor
 * maps a flag to Fixed or Free, and the protected one lets subclasses such as
 * SpringSupportCondition use any type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Supports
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

        protected SupportCondition(SupportConditionType type)
        {
            Type = type;
        }

        public SupportConditionType Type { get; }

        public override string ToString()
        {
            return $"{Type}";
        }
    }
}

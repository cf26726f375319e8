/*
 * A support condition whose Type is fixed at construction and serialised through
 * SupportConditionConverter. The public constructor can create only Fixed or Free conditions.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Supports;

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
    /// Lets derived types such as SpringSupportCondition set a type other than Fixed or Free.
    /// </summary>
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

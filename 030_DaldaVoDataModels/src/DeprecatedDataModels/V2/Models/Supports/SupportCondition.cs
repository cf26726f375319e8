/*
 * Holds a support type that cannot change after construction: the public constructor maps a flag
 * to Fixed or Free, while subclasses can choose any other type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Supports;

[JsonConverter(typeof(SupportConditionConverter))]
internal class SupportCondition
{
    public SupportCondition(bool isFixed)
    {
        if (isFixed)
        {
            this.Type = SupportConditionType.Fixed;
        }
        else
        {
            this.Type = SupportConditionType.Free;
        }
    }

    /// <summary>
    /// Only subclasses can call this, so outside code can create only Fixed or Free conditions.
    /// </summary>
    protected SupportCondition(SupportConditionType type)
    {
        Type = type;
    }

    /// <summary>
    /// The kinematic condition
    /// </summary>
    public SupportConditionType Type { get; }

    /// <summary>
    /// Returns the enum name; for example, a fixed condition prints as Fixed.
    /// </summary>
    public override string ToString()
    {
        return $"{Type}";
    }
}

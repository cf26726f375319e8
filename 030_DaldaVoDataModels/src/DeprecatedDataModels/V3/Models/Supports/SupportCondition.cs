/*
 * Records how one degree of freedom of a support is held, as an immutable Type. Callers outside
 * the type hierarchy can only create Fixed or Free, while subclasses pass their own type through
 * the protected constructor.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;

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
    /// Used by subclasses such as the spring condition to set a type that the bool constructor
    /// cannot express.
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

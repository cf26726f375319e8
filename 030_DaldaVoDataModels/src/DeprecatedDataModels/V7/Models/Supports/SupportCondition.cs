using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Supports;

/// <summary>
///     Describes a support condition, which can either be free from or
///     fixed to its surroundings'. For more information about support conditions see
///     'Common/Assets/files/FibreeV7_User_Manual.pdf', Section 2.3
/// </summary>
[JsonConverter(typeof(SupportConditionConverter))]
internal class SupportCondition
{
    /// <summary>
    ///     Creates a support condition that is either free ('isFixed'='false') or fixed ('isFixed'='true').
    /// </summary>
    /// <param name="isFixed"></param>
    public SupportCondition(bool isFixed)
    {
        // The public constructor can only produce Fixed or Free; other types come through the
        // protected constructor used by derived classes.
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
        // Type is fixed for the lifetime of the object, so changing a condition always means
        // assigning a new instance.
        Type = type;
    }

    /// <summary>
    ///     Returns the enum value 'Type'.
    /// </summary>
    public SupportConditionType Type { get; }

    public override string ToString()
    {
        return $"{Type}";
    }
}

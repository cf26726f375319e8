using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;

/// <summary>
/// Class used to describe a support condition (like spring support)
/// </summary>
[JsonConverter(typeof(SupportConditionConverter))]
internal class SupportCondition
{
    /// <summary>
    /// Constructor which creates and sets values for SupportCondition instance
    /// </summary>
    /// <param name="isFixed">
    /// Boolean value to set condition as fixed or free
    /// </param>
    public SupportCondition(bool isFixed)
    {
        // This constructor can only produce Fixed or Free; other types come through the protected
        // constructor from subclasses such as SpringSupportCondition.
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
    /// Constructor which sets values for SupportCondition instance
    /// </summary>
    /// <param name="type">
    /// The different support condition types
    /// </param>
    protected SupportCondition(SupportConditionType type)
    {
        // Type has no setter, so changing a condition always means assigning a new instance, which
        // Support's reference comparison relies on.
        this.Type = type;
    }

    /// <summary>
    /// Property to describe the type of support condition
    /// </summary>
    public SupportConditionType Type { get; }


    public override string ToString()
    {
        // Only the type name is returned, so a spring's stiffness does not appear in the text.
        return $"{Type}";
    }
}

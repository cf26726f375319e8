/*
 * Load group kinds with readable labels; members from PermanentLoad to LiveLoadCategoryH take
 * implicit values 0 to 11.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum LoadGroupType
{
    [Description("Permanent Load")]
    PermanentLoad,
    [Description("Dead Load Variable")]
    DeadLoadVariable,
    [Description("Snow Load")]
    SnowLoad,
    [Description("Wind Load")]
    WindLoad,
    [Description("Live Load Category A")]
    LiveLoadCategoryA,
    [Description("Live Load Category B")]
    LiveLoadCategoryB,
    [Description("Live Load Category C")]
    LiveLoadCategoryC,
    [Description("Live Load Category D")]
    LiveLoadCategoryD,
    [Description("Live Load Category E")]
    LiveLoadCategoryE,
    [Description("Live Load Category F")]
    LiveLoadCategoryF,
    [Description("Live Load Category G")]
    LiveLoadCategoryG,
    [Description("Live Load Category H")]
    LiveLoadCategoryH,
    /// <summary>
    /// AccidentalLoad is explicitly 13 and VariableLoad explicitly 12, so numeric order differs
    /// from declaration order. Sorting by value puts VariableLoad first, and changing either value
    /// changes what stored numbers mean.
    /// </summary>
    [Description("Accidental Load")]
    AccidentalLoad = 13,
    [Description("Variable Load")]
    VariableLoad = 12,
}

/*
 * Load group categories for V9 data, each with a spaced Description label. The thirteen members
 * take implicit values from PermanentLoad (0) to VariableLoad (12), so inserting a member would
 * shift every later number.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum LoadGroupType
{
    [Description("Permanent Load")]
    PermanentLoad,
    [Description("Dead Load Variable")]
    DeadLoadVariable,
    [Description("Snow Load")]
    SnowLoad,
    [Description("Wind Load")]
    WindLoad,
    /// <summary>
    /// Live load categories A to H form one contiguous run, valued 4 to 11.
    /// </summary>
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
    [Description("Variable Load")]
    VariableLoad
}

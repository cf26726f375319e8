/*
 * Load group categories with fourteen members, valued from PermanentLoad (0) to AccidentalLoad
 * (13). Live load categories A to H take values 4 to 11.
 */
namespace DaldaVo.DataModels.LoadGroups;
public enum LoadGroupType
{
    PermanentLoad,
    DeadLoadVariable,
    SnowLoad,
    WindLoad,
    LiveLoadCategoryA,
    LiveLoadCategoryB,
    LiveLoadCategoryC,
    LiveLoadCategoryD,
    LiveLoadCategoryE,
    LiveLoadCategoryF,
    LiveLoadCategoryG,
    LiveLoadCategoryH,
    VariableLoad,
    AccidentalLoad
}

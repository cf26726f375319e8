/*
 * Load group categories numbered from 0 by position; the last, AccidentalLoad, is 13, and adding a
 * member in the middle renumbers every later one.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups
{
    internal enum LoadGroupType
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
        AccidentalLoad,
    }
}

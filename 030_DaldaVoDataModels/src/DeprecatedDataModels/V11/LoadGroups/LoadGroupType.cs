/*
 * Load group categories numbered implicitly from 0; VariableLoad is 12 and AccidentalLoad, the
 * last one, is 13, so inserting a member shifts every later value.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups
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

/*
 * Load group categories numbered implicitly from 0, with PermanentLoad at 0 and VariableLoad at
 * 12; inserting a member shifts every later value.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups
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
    }
}

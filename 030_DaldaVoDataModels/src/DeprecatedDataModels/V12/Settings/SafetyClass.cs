/*
 * Safety classes Class1 to Class3 stored as 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum SafetyClass
    {
        Class1,
        Class2,
        Class3,
    }
}

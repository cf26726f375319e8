/*
 * Safety classes Class1 to Class3 hold the values 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum SafetyClass
    {
        Class1,
        Class2,
        Class3,
    }
}

/*
 * Safety classes numbered 0 to 2, one below their label.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum SafetyClass
    {
        Class1,
        Class2,
        Class3,
    }
}

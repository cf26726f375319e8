/*
 * Service classes numbered 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3,
    }
}

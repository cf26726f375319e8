/*
 * Service classes numbered 0 to 2, one below their label.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
{
    internal enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3,
    }
}

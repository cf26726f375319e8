/*
 * Service classes numbered 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3,
    }
}

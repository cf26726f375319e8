/*
 * Service classes implicitly numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
{
    internal enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3,
    }
}

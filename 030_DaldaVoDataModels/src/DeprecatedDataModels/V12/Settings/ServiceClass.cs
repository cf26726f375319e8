/*
 * Service classes stored as 0 to 2, one below their label.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3,
    }
}

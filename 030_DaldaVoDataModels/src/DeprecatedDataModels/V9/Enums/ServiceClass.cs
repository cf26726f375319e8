/*
 * Service classes 1 to 3 for V9 data, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum ServiceClass
{
    ServiceClass1,
    ServiceClass2,
    ServiceClass3
}

/*
 * Service classes 1 to 3 for V7 data, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum ServiceClass
{
    ServiceClass1,
    ServiceClass2,
    ServiceClass3
}

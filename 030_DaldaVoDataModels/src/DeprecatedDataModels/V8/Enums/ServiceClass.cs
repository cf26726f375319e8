/*
 * Service classes 1 to 3 for V8 data, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum ServiceClass
{
    ServiceClass1,
    ServiceClass2,
    ServiceClass3
}

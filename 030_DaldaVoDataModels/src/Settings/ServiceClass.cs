/*
 * Service classes 1 to 3, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.Settings;
public enum ServiceClass
{
    ServiceClass1,
    ServiceClass2,
    ServiceClass3
}

/*
 * Safety classes 1 to 3, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.Settings;

public enum SafetyClass
{
    Class1,
    Class2,
    Class3,
}

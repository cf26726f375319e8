using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Safety classes 1 to 3 with readable labels, held as values 0 to 2.
/// </summary>
public enum SafetyClass
{
    [Description("Class 1")]
    Class1,
    [Description("Class 2")]
    Class2,
    [Description("Class 3")]
    Class3
}

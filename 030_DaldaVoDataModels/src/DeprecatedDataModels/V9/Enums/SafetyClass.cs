/*
 * Safety classes for V9 data, labelled Class 1 to Class 3 and valued 0 to 2.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum SafetyClass
{
    [Description("Class 1")]
    Class1,

    [Description("Class 2")]
    Class2,

    [Description("Class 3")]
    Class3
}

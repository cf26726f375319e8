/*
 * Chooses how concrete buckling is handled; labels differ from member names, so GeneralMethod is
 * shown as Automatic.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum ConcreteBucklingMethod
{
    [Description("Automatic")]
    GeneralMethod,
    [Description("Manual")]
    GeneralMethodManual,
    [Description("Debug Only - Manual, Nominal Stiffness")]
    NominalStiffness
}

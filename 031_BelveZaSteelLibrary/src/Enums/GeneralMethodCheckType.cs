/*
 * Chooses between two equation checks, each labelled with its equation number through a
 * Description attribute.
 */
using System.ComponentModel;

namespace BelveZa.Steel.Library.Enums;

public enum GeneralMethodCheckType
{
    [Description("Eq. 6.63")]
    Equation6_63,
    [Description("Eq. 6.66")]
    Equation6_66

}

/*
 * Fire exposure kind, standard or external, each with a short Description label.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum FireType
{
    [Description("Standard")]
    StandardFire,
    [Description("External")]
    ExternalFire
}

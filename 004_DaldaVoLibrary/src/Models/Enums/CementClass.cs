/*
 * Lists cement classes S, N and R, each with a readable label held in a Description attribute.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum CementClass
{
    [Description("Class S")]
    ClassS,
    [Description("Class N")]
    ClassN,
    [Description("Class R")]
    ClassR
}

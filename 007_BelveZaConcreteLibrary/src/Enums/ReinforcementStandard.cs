/*
 * Reinforcement standards with Description names; EN10080 is the zero default.
 */
using System.ComponentModel;

namespace BelveZa.Concrete.Library.Enums
{
    public enum ReinforcementStandard
    {
        [Description("EN 10080")]
        EN10080,
        [Description("NS 3576")]
        NS3576
    }
}

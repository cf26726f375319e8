/*
 * Site classes that pick the snow row in the psi table; other load types ignore this value.
 */
using System.ComponentModel;

namespace MeltaZo.Library.Enums
{
    public enum SiteLocation
    {
        [Description("CEN Member State H ≤ 1000m")] CENMemberStateBelow1000m,
        [Description("CEN Member State H > 1000m")] CENMemberStateAbove1000m,
        [Description("Finland, Iceland, Norway, Sweden")] FinlandIcelandNorwaySweden,
    }
}


/*
 * Three internal enums label the buckling axis, the hollow-section production route and the
 * cross-section family; their members take default numbering from zero.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;

internal enum BucklingAxis
{
    y_y,
    z_z
}

internal enum HollowSectionType
{
    HotRolled,
    ColdFormed
}

internal enum Table6_2_CrossSectionType
{
    RolledSection,
    WeldedISection,
    HollowSection,
    WeldedBoxSection,
    U_T_SolidSection,
    LSection
}

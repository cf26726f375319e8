namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// Unknown is zero, so an unset value is not taken as a rolled section.
/// </summary>
public enum Table6_4_CrossSectionType
{
    Unknown = 0,
    RolledISection = 1,
    WeldedISection = 2,
    OtherSection = 3
}

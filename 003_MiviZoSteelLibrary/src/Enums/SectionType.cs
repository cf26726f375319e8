/*
 * Section production kinds. Unknown is the default value, 0.
 */
namespace MiviZo.Steel.Library.Enums;

public enum SectionType
{
    Unknown,
    HotRolled,
    ColdFormed,
    Welded,
}

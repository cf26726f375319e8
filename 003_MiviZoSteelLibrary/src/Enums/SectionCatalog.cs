/*
 * Flags of catalogue sources. All combines both bits: 1 | 2 = 3.
 */
namespace MiviZo.Steel.Library.Enums;

[Flags]
public enum SectionCatalog
{
    None = 0,
    TekniskStaabi = 1, // Binary: 0001
    Tibnor = 2,    // Binary: 0010
    All = TekniskStaabi | Tibnor, // Binary: 0011
}

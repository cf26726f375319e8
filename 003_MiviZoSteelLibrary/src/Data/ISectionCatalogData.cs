/*
 * Adds to the section-list contract a flags value naming its catalogue sources.
 */
using MiviZo.Steel.Library.Enums;

namespace MiviZo.Steel.Library.Data;

public interface ISectionCatalogData : ISectionData
{
    SectionCatalog Catalogs { get; }
}

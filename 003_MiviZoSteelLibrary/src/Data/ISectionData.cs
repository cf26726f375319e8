/*
 * Contract for a source that exposes its sections as one list.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

public interface ISectionData
{
    List<ISection> All { get; }
}

/*
 * Declares a contract exposing one read-only ISubPanel through its SubPanel property.
 */
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;

public interface IEffectiveSubPanel
{
    ISubPanel SubPanel { get; }
}

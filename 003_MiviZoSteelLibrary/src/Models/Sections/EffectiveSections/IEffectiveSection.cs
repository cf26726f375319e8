/*
 * Declares a read-only contract for a section built on a BaseSection, exposing a geometry validity
 * flag, a Shape, several scalar properties and lists of StressPoint and ISubPanel values.
 */
using System.Collections.Generic;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public interface IEffectiveSection
{
    ISection BaseSection { get; }
    bool IsGeometryValid { get; }
    MiviZo.Steel.Library.Models.Geometry.Shape Shape { get; }
    double A { get; }
    double Iy { get; }
    double Iz { get; }
    double W_ely { get; }
    double W_elz { get; }
    double eNz { get; }
    double eNy { get; }
    List<StressPoint> StressPoints { get; }
    List<ISubPanel> SubPanels { get; }
}

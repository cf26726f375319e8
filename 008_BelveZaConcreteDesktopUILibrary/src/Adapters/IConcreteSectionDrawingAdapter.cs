/*
 * Contract for turning a section model into a drawer bound to a WPF Canvas, and for converting
 * longitudinal bars into cross-section draw models.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal interface IConcreteSectionDrawingAdapter
    {
        ConcreteSectionDrawer Adapt(Canvas canvas);
        IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(IEnumerable<LongitudinalReinforcement> longitudinals);
    }
}

/*
 * Extends the section drawing contract with Adapt overloads that also take reinforcement
 * contributions from the bending capacity library, one of them for a charred section described by
 * ICharredDistances.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal interface IConcreteSectionDrawingAdapterForConcreteSection : IConcreteSectionDrawingAdapter
    {
        ConcreteSectionDrawer Adapt(Canvas canvas, List<BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions);
        ConcreteSectionDrawer AdaptCharred(Canvas canvas, List<BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions, ICharredDistances charredDistances);
    }
}

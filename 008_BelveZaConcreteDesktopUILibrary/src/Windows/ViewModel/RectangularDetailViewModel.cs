/*
 * Builds the geometry rows for a rectangular section: depth, width, and the top, bottom and side
 * concrete covers. A stirrups row is added when the view model's stirrups type is anything other
 * than None. Its text comes from a helper that reads the view model, not the section.
 */
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
internal class RectangularDetailViewModel : ISectionDetailViewModel
{
    public RectangularDetailViewModel(RectangularConcreteSection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri()
    {
        // Valid because the constructor accepts only a RectangularConcreteSection.
        var section = (RectangularConcreteSection)Section;
        // The cast expects the adapter to return a rectangular view model for this section.
        var model = (RectangularConcreteViewModel)IConcreteViewModelAdapter.GetIConcreteViewModel(section);

        List<SectionDetailListItemViewModel?> sectionDetailListItemViewModels = new List<SectionDetailListItemViewModel?>
        {
            new("Depth", "h",GeometryConverter.GetDisplayString(section.Height,true)),
            new("Width", "b", GeometryConverter.GetDisplayString(section.Width,true)),
            new("Concrete cover top", "cc", GeometryConverter.GetDisplayString(section.ConcreteCover.Top,true)),
            new("Concrete cover bottom", "cc", GeometryConverter.GetDisplayString(section.ConcreteCover.Bottom,true)),
            new("Concrete cover sides", "cc", GeometryConverter.GetDisplayString(section.ConcreteCover.Sides,true)),
            model.UseStirrups != Enums.StirrupsType.None ? new("Stirrups", "", ConcreteBeamSummerieHelper.GetRectangularStirrupsDescription(model, GeometryConverter)) : null
        };

        // Removes the null placeholder, leaving five or six rows.
        sectionDetailListItemViewModels.RemoveAll(x => x == null);
        return sectionDetailListItemViewModels;

    }
}

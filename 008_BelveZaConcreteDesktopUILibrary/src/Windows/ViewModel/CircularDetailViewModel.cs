/*
 * Builds the geometry rows for a circular section: diameter and concrete cover with units, plus a
 * stirrups row when the matching view model uses stirrups.
 */
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Extension;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;

internal class CircularDetailViewModel : ISectionDetailViewModel
{
    public CircularDetailViewModel(CircularConcreteSection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri()
    {
        // Valid because the constructor accepts only a CircularConcreteSection.
        var section = (CircularConcreteSection)Section;
        // The stirrups setting comes from the view model the adapter returns, which this cast
        // expects to be circular.
        var model = (CircularConcreteViewModel)IConcreteViewModelAdapter.GetIConcreteViewModel(section);

        // An omitted stirrups row is held as null and removed below, so the result has two or
        // three rows.
        List<SectionDetailListItemViewModel?> sectionDetailListItemViewModels = new List<SectionDetailListItemViewModel?>
        {
            new("Diameter", "D",GeometryConverter.GetDisplayString(section.Diameter,showUnits: true)),
            new("Concrete cover", "cc", GeometryConverter.GetDisplayString(section.ConcreteCover,showUnits: true)),
            model.UseStirrups ? new("Stirrups", "", section.GetStirrupsDescription(GeometryConverter)) : null
        };

        sectionDetailListItemViewModels.RemoveAll(x => x == null);
        return sectionDetailListItemViewModels;

    }
}

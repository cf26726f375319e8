/*
 * Builds the geometry rows for a T-shaped section: flange width, web width, flange thickness,
 * depth and concrete cover with units, plus a stirrups row when the matching view model uses
 * stirrups.
 */
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Extension;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
internal class TShapeDetailViewModel : ISectionDetailViewModel
{
    public TShapeDetailViewModel(TShapeConcreteSection section) : base(section)
    {

    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri()
    {
        // Valid because the constructor accepts only a TShapeConcreteSection.
        var section = (TShapeConcreteSection) Section;
        // The cast expects the adapter to return a T-shape view model for this section.
        var model = (TShapeConcreteViewModel)IConcreteViewModelAdapter.GetIConcreteViewModel(section);

        // An omitted stirrups row is held as null until it is removed below.
        List<SectionDetailListItemViewModel?> sectionDetailListItemViewModels = new List<SectionDetailListItemViewModel?>
        {
            new("Flange width", "b_{f}", GeometryConverter.GetDisplayString(section.WidthFlange,showUnits:true) ),
            new("Web width", "t_{w}", GeometryConverter.GetDisplayString(section.WidthWeb,showUnits:true)),
            new("Flange thickness", "t_{f}", GeometryConverter.GetDisplayString(section.ThicknessFlange,showUnits:true)),
            new("Depth", "h", GeometryConverter.GetDisplayString(section.Height,showUnits:true)),
            new("Concrete cover", "cc", GeometryConverter.GetDisplayString(section.ConcreteCover,showUnits:true)),
            model.UseStirrups ? new("Stirrups", "", section.GetStirrupsDescription(GeometryConverter)): null
        };

        sectionDetailListItemViewModels.RemoveAll(x=> x == null ); 
        // OfType drops any nulls and copies the rows into a new non-nullable list, giving five or
        // six rows.
        return sectionDetailListItemViewModels.OfType<SectionDetailListItemViewModel>().ToList();

    }
}

/*
 * Base for detail view models of sections whose properties change along the member: it keeps the
 * whole tapered section and a relative position, and evaluates every section parameter at that
 * position. The base class receives a section cut at the position passed to the constructor. The
 * Section property here and GetSectionParameters read RelativeLocation on each call, so setting
 * RelativeLocation later changes what they return. Derived classes supply only the geometry rows.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

public abstract class ITaperedSectionDetailViewModel : ISectionDetailViewModel
{
    /// <summary>
    /// The base is given a section taken once at the constructor's relativeLocation. That section
    /// is not refreshed when RelativeLocation changes later.
    /// </summary>
    public ITaperedSectionDetailViewModel(ITaperedSection section, double relativeLocation) : base(section.GetSection(relativeLocation))
    {
        TaperedSection = section;
        RelativeLocation = relativeLocation;
    }

    public ITaperedSection TaperedSection { get; }
    public double RelativeLocation { get; set; }
    /// <summary>
    /// Recomputed on every read from the current RelativeLocation. It is declared with new rather
    /// than override, so code holding a base-class reference reaches the base member instead, which
    /// still holds the section cut at construction.
    /// </summary>
    public new ISection Section => TaperedSection.GetSection(RelativeLocation);


    /// <summary>
    /// Builds a new list on each call with no caching, so every row reflects RelativeLocation at
    /// the time of the call. Each row pairs a label and symbol with a display string from the
    /// converter for that quantity. The shear center is evaluated twice, once per coordinate, and
    /// both Wagner coefficients go through the geometry converter.
    /// </summary>
    public override List<SectionDetailListItemViewModel> GetSectionParameters(Services.UnitService unitService)
    {
        return new List<SectionDetailListItemViewModel>()
        {
            new("Sectional area", "A", unitService.AreaConverter.GetDisplayString(TaperedSection.A(RelativeLocation))),
            new("Weight", "G", unitService.SelfWeightConverter.GetDisplayString(TaperedSection.G(RelativeLocation))),
            new("Moment of inertia about y-axis", "I_{y", unitService.MomentOfInertiaConverter.GetDisplayString(TaperedSection.Iy(RelativeLocation))),
            new("Moment of inertia about z-axis", "I_{z", unitService.MomentOfInertiaConverter.GetDisplayString(TaperedSection.Iz(RelativeLocation))),
            new("Shear Center on y-axis", "e_{y", unitService.GeometryConverter.GetDisplayString(TaperedSection.ShearCenter(RelativeLocation).y)),
            new("Shear Center on z-axis", "e_{z", unitService.GeometryConverter.GetDisplayString(TaperedSection.ShearCenter(RelativeLocation).z)),
            new("Centrifugal moment of inertia", "I_{yz", unitService.MomentOfInertiaConverter.GetDisplayString(TaperedSection.Iyz(RelativeLocation))),
            new("Elastic section modulus about y-axis", "W_{ely", unitService.SectionModulusConverter.GetDisplayString(TaperedSection.W_ely(RelativeLocation))),
            new("Elastic section modulus about z-axis", "W_{elz", unitService.SectionModulusConverter.GetDisplayString(TaperedSection.W_elz(RelativeLocation))),
            new("Plastic section modulus about y-axis", "W_{ply", unitService.SectionModulusConverter.GetDisplayString(TaperedSection.W_ply(RelativeLocation))),
            new("Plastic section modulus about z-axis", "W_{plz", unitService.SectionModulusConverter.GetDisplayString(TaperedSection.W_plz(RelativeLocation))),
            new("Strong axis wagner coefficient", "β_{z", unitService.GeometryConverter.GetDisplayString(TaperedSection.StrongAxisWagnerCoefficient(RelativeLocation))),
            new("Weak axis wagner coefficient", "β_{y", unitService.GeometryConverter.GetDisplayString(TaperedSection.WeakAxisWagnerCoefficient(RelativeLocation))),
            new("Plastic neutral axis on z-axis", "z_{pl", unitService.GeometryConverter.GetDisplayString(TaperedSection.Zpl(RelativeLocation))),
            new("Plastic neutral axis on y-axis", "y_{pl", unitService.GeometryConverter.GetDisplayString(TaperedSection.Ypl(RelativeLocation))),
            new("Shear area on z-axis", "A_{s,z}", unitService.AreaConverter.GetDisplayString(TaperedSection.StrongAxisShearArea(RelativeLocation))),
            new("Shear area on y-axis", "A_{s,y}", unitService.AreaConverter.GetDisplayString(TaperedSection.WeakAxisShearArea(RelativeLocation)))
        };
    }

}

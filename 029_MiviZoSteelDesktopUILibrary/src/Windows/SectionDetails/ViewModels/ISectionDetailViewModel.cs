/*
 * Defines the shared base for the section detail view models. It stores the section passed in,
 * makes each subclass supply its own geometry rows through GetSectionGeometri, and provides a
 * default list of nineteen parameter rows. The subclasses shown pass their typed section to this
 * constructor and cast Section back when building geometry, and none of them overrides
 * GetSectionParameters.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	public abstract class ISectionDetailViewModel
	{
		/// <summary>
		/// Implementations return the dimension rows for their own section type, formatted with the
		/// given UnitService. The base never calls this method itself.
		/// </summary>
		public abstract List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService);

		public ISectionDetailViewModel(ISection section)
		{
			Section = section;
		}

		/// <summary>
		/// Get-only and assigned only in the constructor, so it holds the object the subclass
		/// passed up. That is what lets subclasses cast it back to their own type.
		/// </summary>
		public ISection Section { get; }

		/// <summary>
		/// Virtual so a section type can replace the list. It builds a fresh list on each call and
		/// reads Section's properties at that moment. Areas and shear areas use AreaConverter, and
		/// the torsional constant uses MomentOfInertiaConverter like the inertias. Warping uses
		/// WarpingConverter, while shear center, Wagner coefficients and plastic neutral axis
		/// positions use GeometryConverter.
		/// </summary>
		public virtual List<SectionDetailListItemViewModel> GetSectionParameters(UnitService unitService)
		{
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Sectional area", "A", unitService.AreaConverter.GetDisplayString(Section.A)),
				new SectionDetailListItemViewModel("Weight", "G", unitService.SelfWeightConverter.GetDisplayString(Section.G)),
				new SectionDetailListItemViewModel("Moment of inertia about y-axis", "I_{y", unitService.MomentOfInertiaConverter.GetDisplayString(Section.Iy)),
				new SectionDetailListItemViewModel("Moment of inertia about z-axis", "I_{z", unitService.MomentOfInertiaConverter.GetDisplayString(Section.Iz)),
				new SectionDetailListItemViewModel("Shear Center on y-axis", "e_{y", unitService.GeometryConverter.GetDisplayString(Section.ShearCenter.y)),
				new SectionDetailListItemViewModel("Shear Center on z-axis", "e_{z", unitService.GeometryConverter.GetDisplayString(Section.ShearCenter.z)),
				new SectionDetailListItemViewModel("Centrifugal moment of inertia", "I_{yz", unitService.MomentOfInertiaConverter.GetDisplayString(Section.Iyz)),
				new SectionDetailListItemViewModel("Elastic section modulus about y-axis", "W_{ely", unitService.SectionModulusConverter.GetDisplayString(Section.W_ely)),
				new SectionDetailListItemViewModel("Elastic section modulus about z-axis", "W_{elz", unitService.SectionModulusConverter.GetDisplayString(Section.W_elz)),
				new SectionDetailListItemViewModel("Plastic section modulus about y-axis", "W_{ply", unitService.SectionModulusConverter.GetDisplayString(Section.W_ply)),
				new SectionDetailListItemViewModel("Plastic section modulus about z-axis", "W_{plz", unitService.SectionModulusConverter.GetDisplayString(Section.W_plz)),
				new SectionDetailListItemViewModel("Torsional constant", "I_{t", unitService.MomentOfInertiaConverter.GetDisplayString(Section.It)),
				new SectionDetailListItemViewModel("Warping constant", "I_{ω", unitService.WarpingConverter.GetDisplayString(Section.Iomega)),
				new SectionDetailListItemViewModel("Strong axis wagner coefficient", "β_{z", unitService.GeometryConverter.GetDisplayString(Section.StrongAxisWagnerCoefficient)),
				new SectionDetailListItemViewModel("Weak axis wagner coefficient", "β_{y", unitService.GeometryConverter.GetDisplayString(Section.WeakAxisWagnerCoefficient)),
				new SectionDetailListItemViewModel("Plastic neutral axis on z-axis", "z_{pl", unitService.GeometryConverter.GetDisplayString(Section.Zpl)),
				new SectionDetailListItemViewModel("Plastic neutral axis on y-axis", "y_{pl", unitService.GeometryConverter.GetDisplayString(Section.Ypl)),
				new SectionDetailListItemViewModel("Shear area on z-axis", "A_{s,z}", unitService.AreaConverter.GetDisplayString(Section.StrongAxisShearArea)),
				new SectionDetailListItemViewModel("Shear area on y-axis", "A_{s,y}", unitService.AreaConverter.GetDisplayString(Section.WeakAxisShearArea)),

			};
		}
	}
}

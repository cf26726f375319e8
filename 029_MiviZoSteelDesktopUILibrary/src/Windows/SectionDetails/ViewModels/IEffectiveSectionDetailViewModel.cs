/*
 * Turns an IEffectiveSection into seven display rows: effective area, both moments of inertia,
 * both minimum elastic section moduli and two neutral axis offsets. It does not derive from
 * ISectionDetailViewModel and has no geometry list, so callers query it directly.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	public class IEffectiveSectionDetailViewModel
	{
		public IEffectiveSectionDetailViewModel(IEffectiveSection effectiveSection)
		{
			EffectiveSection = effectiveSection;
		}

		/// <summary>
		/// Set once in the constructor and never replaced. A null value is stored as given and
		/// fails only when GetSectionParameters reads it.
		/// </summary>
		public IEffectiveSection EffectiveSection { get; }

		public List<SectionDetailListItemViewModel> GetSectionParameters(UnitService unitService)
		{
			// Each row uses the converter for its quantity: area, moment of inertia or section
			// modulus, with the geometry converter for the two offsets. A fresh list is built on
			// every call.
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Sectional area", "A_{eff", unitService.AreaConverter.GetDisplayString(EffectiveSection.A)),
				new SectionDetailListItemViewModel("Moment of inertia about y-axis", "I_{y,eff", unitService.MomentOfInertiaConverter.GetDisplayString(EffectiveSection.Iy)),
				new SectionDetailListItemViewModel("Moment of inertia about z-axis", "I_{z,eff", unitService.MomentOfInertiaConverter.GetDisplayString(EffectiveSection.Iz)),
				new SectionDetailListItemViewModel("Minimum elastic section modulus about y-axis", "W_{y,eff,min", unitService.SectionModulusConverter.GetDisplayString(EffectiveSection.W_ely)),
				new SectionDetailListItemViewModel("Minimum elastic section modulus about z-axis", "W_{z,eff,min", unitService.SectionModulusConverter.GetDisplayString(EffectiveSection.W_elz)),
				new SectionDetailListItemViewModel("Ofset of neautral access in z-direction", "e_{Nz", unitService.GeometryConverter.GetDisplayString(EffectiveSection.eNz)),
				new SectionDetailListItemViewModel("Ofset of neautral access in y-direction", "e_{Ny", unitService.GeometryConverter.GetDisplayString(EffectiveSection.eNy)),
			};
		}
	}
}

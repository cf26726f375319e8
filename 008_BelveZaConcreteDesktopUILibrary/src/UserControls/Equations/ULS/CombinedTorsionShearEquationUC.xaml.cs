/*
 * Shows the interaction check of torsion and shear with two overloaded constructors that fill the
 * same XAML elements. The Section6_3_CombinedTorsionShearStirrup overload shows the stirrup
 * resistances: Eq6_8 for shear and the TRds equation for torsion. The
 * Section6_3_CombinedTorsionShearStirrupConcrete overload shows the concrete limits: Eq6_9 for
 * shear and the TRdMax equation. Both render the Eq6_29 utilization, add a tooltip listing design
 * actions against resistances, and show the shear and torsion resistance images with their
 * tooltips.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;
using System.Windows.Media;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CombinedTorsionShearEquationUC.xaml
	/// </summary>
	public partial class CombinedTorsionShearEquationUC : UserControl
	{
		public CombinedTorsionShearEquationUC(Section6_3_CombinedTorsionShearStirrup model, LoadCombination loadCombination)
		{
			InitializeComponent();

			Title.Text = model.Description;
			// Both overloads pass the bending-moment converter here as well as the force
			// converter, because the location text covers torsional moment as well as shear.
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter, UnitService.ForceConverter);


			var basicEquation = model.Eq6_29.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation, 15, "Segoe UI");
			// Torsion values (TEd, TRd) go through BendingMomentConverter and shear values through
			// ForceConverter. The "Rd,s" labels mark these as stirrup resistances, although the
			// numbers come from Eq6_29.TRd and VRd.
			UtilizationImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"T_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.TEd)}" +
				$"\nT_{{Rd,s}}={UnitService.BendingMomentConverter.GetDisplayString(model.Eq6_29.TRd)}" +
				$"\nV_{{Ed}}={UnitService.ForceConverter.GetDisplayString(model.VEd)}" +
				$"\nV_{{Rd,s}}={UnitService.ForceConverter.GetDisplayString(model.Eq6_29.VRd)}" };


			var basicEquation2 = model.Eq6_8_VRds.GetEquationLatexStringWithResults(UnitService.ForceConverter);
			VRdImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation2, 15, "Segoe UI");
			VRdImage.ToolTip = model.Eq6_8_VRds.GetToolTip_Eq6_8_Text();

			// Torsion has no separate equation object here, so the LaTeX and tooltip come from
			// methods on the Section6_3 sub-model.
			var basicEquation3 = model.Section6_3.GetTRdsEquationLatexStringWithResults(UnitService.BendingMomentConverter);
			TRdImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation3, 15, "Segoe UI");
			TRdImage.ToolTip = model.Section6_3.GetToolTip_TRd_Text();
		}




		/// <summary>
		/// This overload is picked at compile time by the model type. Its body mirrors the first
		/// overload line for line, but swaps the stirrup equations for the concrete maximum ones.
		/// </summary>
		public CombinedTorsionShearEquationUC(Section6_3_CombinedTorsionShearStirrupConcrete model, LoadCombination loadCombination)
		{
			InitializeComponent();

			Title.Text = model.Description;
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter, UnitService.ForceConverter);


			var basicEquation = model.Eq6_29.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation, 15, "Segoe UI");
			// This reads the same Eq6_29.TRd and VRd properties as the first overload; only the
			// labels change to "Rd,max".
			UtilizationImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"T_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.TEd)}" +
				$"\nT_{{Rd,max}}={UnitService.BendingMomentConverter.GetDisplayString(model.Eq6_29.TRd)}" +
				$"\nV_{{Ed}}={UnitService.ForceConverter.GetDisplayString(model.VEd)}" +
				$"\nV_{{Rd,max}}={UnitService.ForceConverter.GetDisplayString(model.Eq6_29.VRd)}" };


			var basicEquation2 = model.Eq6_9_VRdMax.GetEquationLatexStringWithResults(UnitService.ForceConverter);
			VRdImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation2, 15, "Segoe UI");
			// The tooltip comes from the Eq6_9 extension, while the first overload uses the Eq6_8
			// one.
			VRdImage.ToolTip = model.Eq6_9_VRdMax.GetToolTip_Eq6_9_Text();

			var basicEquation3 = model.Section6_3.GetTRdMaxEquationLatexStringWithResults(UnitService.BendingMomentConverter);
			TRdImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation3, 15, "Segoe UI");
			// Here the tooltip method is GetToolTip_30_Text, while the first overload's torsion
			// image uses GetToolTip_TRd_Text.
			TRdImage.ToolTip = model.Section6_3.GetToolTip_30_Text();
		}
	}
}

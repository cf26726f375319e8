/*
 * Shows the bending check reduced for combined torsion. The constructor renders the model's
 * bending-utilization equation as an image. Next to it, it sets a hover tooltip and a text line
 * that both print the reduced bending resistance.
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
	public partial class CombinedTorsionBendingEquationUC : UserControl
	{
		public CombinedTorsionBendingEquationUC(Section6_3_CombinedTorsionBending model, LoadCombination LoadCombination)
		{
			InitializeComponent();

			Title.Text = model.Description;
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter, UnitService.ForceConverter);


			// The utilization LaTeX comes from the model, but the tooltip and side text below are
			// built here from MEd and MRd_Reduced.
			var basicEquation = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation, 15, "Segoe UI");
			// Doubled braces in the interpolated strings produce literal braces, so $"M_{{Ed}}"
			// yields "M_{Ed}" for the subscript text block, and "\n" starts a new tooltip line.
			UtilizationImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"M_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.MEd)}" +
				$"\nM_{{Rd}},_{{Reduced}}={UnitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced)}" };


			// This repeats the second tooltip line word for word, so a change in format has to be
			// made in both places.
			var rightText = $"M_{{Rd}},_{{Reduced}}={UnitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced)}";
			LeftText.SubscriptText = rightText;


		}
	}
}
